// Stands in for the Audience Network SDK's NativeAd, IAdSettingsBridge and AdSettingsBridgeAndroid (the parts the tree calls).
using System;

namespace AudienceNetwork
{
    public delegate void FBNativeAdBridgeCallback();

    public interface IAdSettingsBridge
    {
        void addTestDevice(string deviceID);
        void setUrlPrefix(string urlPrefix);
    }

    public class AdSettingsBridgeAndroid : IAdSettingsBridge
    {
        public void addTestDevice(string deviceID)
        {
        }

        public void setUrlPrefix(string urlPrefix)
        {
        }
    }

    public sealed class NativeAd
    {
        public FBNativeAdBridgeCallback NativeAdWillLogImpression;

        public void executeOnMainThread(Action action)
        {
            StandIn.Post(0, action);
        }
    }
}
