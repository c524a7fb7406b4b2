/// <summary>
/// Returns one string with a line per atlas: the atlas name, then its entry names, all separated by
/// semicolons.
/// </summary>
public class AtlasAssemblyData
{
    public static string Data { get { return "EngineIconsAtlas;Engine\nBikeUIColorSelectorAtlas;ColorOrange;ColorRed\nMotobykeTierAtlas;tier_v01;tier_v02;tier_v03\nBikeIconsAtlas;bike_icon_blue;bike_icon_gray;bike_icon_green;bike_icon_orange;bike_icon_red;bike_icon_yellow\nTierCardTrickItemAtlas;locked;unlocked\nButtonMenuAtlas;active_button;not_active_button"; } }
}
