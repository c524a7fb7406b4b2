/// <summary>
/// Gives the six BikeIconsAtlas entries from AtlasAssemblyData as static properties, in the same
/// order; each returns a string identical to its own name.
/// </summary>
public class BikeIconsAtlas
{
    public static string bike_icon_blue { get { return "bike_icon_blue"; } }
    public static string bike_icon_gray { get { return "bike_icon_gray"; } }
    public static string bike_icon_green { get { return "bike_icon_green"; } }
    public static string bike_icon_orange { get { return "bike_icon_orange"; } }
    public static string bike_icon_red { get { return "bike_icon_red"; } }
    public static string bike_icon_yellow { get { return "bike_icon_yellow"; } }
}
