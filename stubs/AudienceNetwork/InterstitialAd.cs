// Stands in for the Audience Network SDK's InterstitialAd (no network): answers through its callbacks on later frames.
using System;
using UnityEngine;

namespace AudienceNetwork
{
    public delegate void FBInterstitialAdBridgeCallback();

    public delegate void FBInterstitialAdBridgeErrorCallback(string error);

    public sealed class InterstitialAd : IDisposable
    {
        public FBInterstitialAdBridgeCallback InterstitialAdDidLoad;
        public FBInterstitialAdBridgeCallback InterstitialAdWillLogImpression;
        public FBInterstitialAdBridgeErrorCallback InterstitialAdDidFailWithError;
        public FBInterstitialAdBridgeCallback InterstitialAdDidClick;
        public FBInterstitialAdBridgeCallback InterstitialAdWillClose;
        public FBInterstitialAdBridgeCallback InterstitialAdDidClose;

        bool _loaded;
        bool _disposed;

        /// <summary>
        /// The placement id is ignored here; in the SDK it selects the ad to load.
        /// </summary>
        public InterstitialAd(string placementId)
        {
        }

        // The SDK attaches its main-thread handler here; the stand-in dispatches on Frames.EndOfFrame instead.
        public void Register(GameObject gameObject)
        {
        }

        public void LoadAd()
        {
            // Here failure comes from StandIn's switch, decided at the call, and the answer
            // arrives one frame later without any network request.
            bool fail = StandIn.TakeFailure();
            StandIn.Post(1, () =>
            {
                if (_disposed)
                {
                    return;
                }
                if (fail)
                {
                    InterstitialAdDidFailWithError?.Invoke("No fill (stand-in)");
                    return;
                }
                _loaded = true;
                InterstitialAdDidLoad?.Invoke();
            });
        }

        public bool Show()
        {
            if (!_loaded || _disposed)
            {
                return false;
            }
            _loaded = false;
            StandIn.Shown++;
            StandIn.Post(1, () => { if (!_disposed) InterstitialAdWillLogImpression?.Invoke(); });
            StandIn.Post(2, () =>
            {
                if (_disposed)
                {
                    return;
                }
                InterstitialAdWillClose?.Invoke();
                InterstitialAdDidClose?.Invoke();
            });
            return true;
        }

        public void Dispose()
        {
            _disposed = true;
            _loaded = false;
        }
    }
}
