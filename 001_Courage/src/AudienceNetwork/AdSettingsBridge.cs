/*
 * Static ad-settings calls forward to one bridge instance, which is created once when the bridge
 * class is first used. On every platform except the macOS editor that instance is the Android
 * bridge. In the macOS editor it is this base class, whose methods do nothing.
 */
using UnityEngine;

namespace AudienceNetwork
{
    public class AdSettings
    {
        public static void AddTestDevice(string deviceID)
        {
            AdSettingsBridge.Instance.addTestDevice(deviceID);
        }

        public static void SetUrlPrefix(string urlPrefix)
        {
            AdSettingsBridge.Instance.setUrlPrefix(urlPrefix);
        }

    }

    internal class AdSettingsBridge : IAdSettingsBridge
    {
        public static readonly IAdSettingsBridge Instance = createInstance();

        private static IAdSettingsBridge createInstance()
        {
            // The Windows editor is also not the macOS editor, so it gets the Android bridge as
            // well.
            if (Application.platform != RuntimePlatform.OSXEditor)
            {
                return new AdSettingsBridgeAndroid();
            } 
     
            return new AdSettingsBridge();
        }

        internal AdSettingsBridge() { }

        public virtual void addTestDevice(string deviceID)
        {
           
        }

        public virtual void setUrlPrefix(string urlPrefix)
        {
           

        }
    }
}
