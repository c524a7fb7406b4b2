/// <summary>
/// Both properties return their own names, matching this atlas's AtlasAssemblyData entries.
/// </summary>
public class BikeUIColorSelectorAtlas
{
    public static string ColorOrange { get { return "ColorOrange"; } }
    public static string ColorRed { get { return "ColorRed"; } }
}
