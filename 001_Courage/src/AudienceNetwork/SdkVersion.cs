namespace AudienceNetwork
{
    /// <summary>
    /// Provides version information for the AudienceNetwork SDK.
    /// </summary>
    public class SdkVersion
    {
        /// <summary>
        /// Gets the build version.
        /// </summary>
        public static string Build {
            get {
                // This is a fixed literal with no runtime lookup, so it changes only when edited
                // here.
                return "4.17.0";
            }
        }
    }
}
