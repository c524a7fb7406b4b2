/// <summary>
/// Each property returns its own name, as listed for ButtonMenuAtlas in AtlasAssemblyData.
/// </summary>
public class ButtonMenuAtlas
{
    public static string active_button { get { return "active_button"; } }
    public static string not_active_button { get { return "not_active_button"; } }
}
