/// <summary>
/// Its single property returns the only entry listed for this atlas.
/// </summary>
public class EngineIconsAtlas
{
    public static string Engine { get { return "Engine"; } }
}
