// Stands in for the Audience Network SDK's NativeAd, IAdSettingsBridge and AdSettingsBridgeAndroid (the parts the tree calls).
using System;
using UnityEngine;

namespace AudienceNetwork
{
    public delegate void FBNativeAdBridgeCallback();

    public interface IAdSettingsBridge
    {
        void addTestDevice(string deviceID);
        void setUrlPrefix(string urlPrefix);
    }

    // Forwards to the Java SDK's com.facebook.ads.AdSettings.
    public class AdSettingsBridgeAndroid : IAdSettingsBridge
    {
        public void addTestDevice(string deviceID)
        {
            new AndroidJavaClass("com.facebook.ads.AdSettings").CallStatic("addTestDevice", deviceID);
        }

        public void setUrlPrefix(string urlPrefix)
        {
            new AndroidJavaClass("com.facebook.ads.AdSettings").CallStatic("setUrlPrefix", urlPrefix);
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
