/// <summary>
/// The two properties return their own names, as AtlasAssemblyData lists them.
/// </summary>
public class TierCardTrickItemAtlas
{
    public static string locked { get { return "locked"; } }
    public static string unlocked { get { return "unlocked"; } }
}
