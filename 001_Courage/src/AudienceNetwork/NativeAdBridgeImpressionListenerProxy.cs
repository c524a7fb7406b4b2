using UnityEngine;

namespace AudienceNetwork
{
    /// <summary>
    /// Proxy class for ImpressionListener bridging the native and mono interfaces.
    /// </summary>
    /// <remarks>
    /// This just does the simplest remapping possible.
    /// </remarks>
    internal class NativeAdBridgeImpressionListenerProxy : AndroidJavaProxy
    {
        /// <summary>
        /// The native ad, corresponding to the C# ad.
        /// </summary>
        private NativeAd nativeAd;

        /// <summary>
        /// The native (native bridged) ad, corresponding to the C# ad.
        /// </summary>
        private AndroidJavaObject bridgedNativeAd;

        /// <summary>
        /// Initializer.
        /// </summary>
        /// <param name="nativeAd">The C# ad.</param>
        /// <param name="bridgedNativeAd">The (native bridged) ad, corresponding to the C# ad.</param>
        public NativeAdBridgeImpressionListenerProxy(NativeAd nativeAd, AndroidJavaObject bridgedNativeAd)
            : base("com.facebook.ads.ImpressionListener")
        {
            this.nativeAd = nativeAd;
            this.bridgedNativeAd = bridgedNativeAd;
        }

        /// <summary>
        /// NB This method signature cannot be camel cased, as it comes from native code.
        /// </summary>
        /// <param name="ad">Ad.</param>
        void onLoggingImpression(AndroidJavaObject ad)
        {
            // The impression event is raised inside nativeAd.executeOnMainThread rather than
            // directly, so NativeAdWillLogImpression subscribers run on the thread that method
            // targets, not on the calling thread.
            this.nativeAd.executeOnMainThread(() => {
                // The null check runs when the queued delegate runs, so with no subscriber at that
                // moment nothing is raised.
                if (this.nativeAd.NativeAdWillLogImpression != null) {
                    this.nativeAd.NativeAdWillLogImpression();
                }
            });
        }
    }
}
