using System;
using System.Threading.Tasks;
using AudienceNetwork;
using UnityEngine;
using Xunit;

namespace Courage.Tests.Parts
{
    public class AdSdkTests : PartsTest
    {
        [Fact]
        public void Sdk_callbacks_from_java_threads_run_on_the_main_thread()
        {
            var handler = new GameObject("AdHandler").AddComponent<AdHandler>();
            int main = Environment.CurrentManagedThreadId, ranOn = 0, nested = 0;
            Task.Run(() => handler.executeOnMainThread(() =>
            {
                ranOn = Environment.CurrentManagedThreadId;
                handler.executeOnMainThread(() => nested++);
            })).Wait();
            Assert.Equal(0, ranOn);
            Frames.Step(0.05f);
            Assert.Equal((main, 1), (ranOn, nested));

            var ad = new NativeAd();
            var impressions = 0;
            ad.NativeAdWillLogImpression = () => impressions++;
            var proxy = (AndroidJavaProxy)Activator.CreateInstance(typeof(AdHandler).Assembly.GetType("AudienceNetwork.NativeAdBridgeImpressionListenerProxy"), ad, null);
            Assert.Equal("com.facebook.ads.ImpressionListener", proxy.javaInterface.ToString());
            Task.Run(() => proxy.Invoke("onLoggingImpression", new object[] { null })).Wait();
            Assert.Equal(0, impressions);
            Frames.Step(0.05f);
            Assert.Equal(1, impressions);
        }

        [Fact]
        public void Ad_settings_reach_the_java_sdk()
        {
            AndroidJavaObject.Calls.Clear();
            AdSettings.AddTestDevice("device-1");
            AdSettings.SetUrlPrefix("beta");
            Assert.Equal(new[] { "com.facebook.ads.AdSettings.addTestDevice(\"device-1\")", "com.facebook.ads.AdSettings.setUrlPrefix(\"beta\")" }, AndroidJavaObject.Calls);
            Assert.Equal("4.17.0", SdkVersion.Build);
        }
    }
}
