/// <summary>
/// Each tier property returns its own name, matching the AtlasAssemblyData line.
/// </summary>
public class MotobykeTierAtlas
{
    public static string tier_v01 { get { return "tier_v01"; } }
    public static string tier_v02 { get { return "tier_v02"; } }
    public static string tier_v03 { get { return "tier_v03"; } }
}
