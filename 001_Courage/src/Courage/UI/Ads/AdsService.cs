/*
 * Keeps one Audience Network interstitial ad loaded and shows it on request. Init starts the first
 * load. A failed load retries after 8 seconds, and a closed ad starts the next load; each reload
 * disposes the previous ad object first. IsLoaded reports whether a load has finished since the
 * last show, and OnInterstitialAdDidClose_Event lets callers resume once the ad closes. After
 * resources are released, no further retry or reload starts.
 */
using System;
using AudienceNetwork;
using DG.Tweening;
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Ads
{
	/// <summary>
	/// Фейсбук ads
	/// https://developers.facebook.com/docs/audience-network/unity/getting-started#adswrapper
	/// </summary>
	public class AdsService : MonoSingleton<AdsService>
	{
		public event System.Action OnInterstitialAdDidClose_Event;

		#region ads
		private InterstitialAd _interstitialAd;
		private bool _isLoaded;
		/// <summary>
		/// Set in OnReleaseResources and checked when the delayed retry fires and when an ad
		/// closes, so neither path starts a new load after release.
		/// </summary>
		private bool _isReleased;
		#endregion

		public bool IsLoaded { get { return _isLoaded; } }

		protected override void Init ()
		{
			base.Init ();
			LoadInterstitial_Reqursive ();
		}
		protected override void OnReleaseResources ()
		{
			base.OnReleaseResources ();
			ReleaseInterstitial ();
			_isReleased = true;
		}

		/// <summary>
		/// Rebuilds the ad from scratch. The old instance is disposed, a new one is created, and
		/// every callback is assigned before LoadAd, so the handlers are in place when the request
		/// starts.
		/// </summary>
		void LoadInterstitial_Reqursive()
		{
			ReleaseInterstitial ();

			MonoLog.Log (MonoLogChannel.Core, "Loading interstitial ad...");

			_interstitialAd = new InterstitialAd("YOUR_PLACEMENT_ID");

			// Register for ad events
			_interstitialAd.Register (gameObject);
			_interstitialAd.InterstitialAdDidLoad = InterstitialAd_OnDidLoad_Handler;
			_interstitialAd.InterstitialAdDidFailWithError = InterstitialAd_OnDidFailWithError_Handler;
			_interstitialAd.InterstitialAdWillLogImpression = () => {Debug.Log("Interstitial ad logged impression.");};
			_interstitialAd.InterstitialAdDidClick = () => {Debug.Log("Interstitial ad clicked.");};
			_interstitialAd.InterstitialAdDidClose = InterstitialAd_OnDidClose_Handler;
			_interstitialAd.InterstitialAdWillClose = InterstitialAd_OnWillClose_Handler;

			// Initiate the request to load the ad.
			_interstitialAd.LoadAd ();
		}

		void InterstitialAd_OnDidLoad_Handler ()
		{
			_isLoaded = true;
			MonoLog.Log (MonoLogChannel.Core, "Interstitial ad loaded.");
		}

		void InterstitialAd_OnDidFailWithError_Handler (string error)
		{
			MonoLog.Log (MonoLogChannel.Core, "Interstitial ad failed to load with error: " + error);

			// The 8-second DOTween delayed call checks _isReleased when it fires, not when it is
			// scheduled.
			DOVirtual.DelayedCall (8, ()=>{ 
				if(!_isReleased)
					LoadInterstitial_Reqursive();
			});
		}

		void InterstitialAd_OnDidClose_Handler ()
		{
			MonoLog.Log (MonoLogChannel.Core, "Interstitial ad did close");

			ActionUtils.SafeInvoke (OnInterstitialAdDidClose_Event);

			if(!_isReleased)
				LoadInterstitial_Reqursive ();
		}

		void InterstitialAd_OnWillClose_Handler ()
		{
			MonoLog.Log (MonoLogChannel.Core, "Interstitial ad will close");
		}

		void ReleaseInterstitial()
		{
			if (_interstitialAd != null)
				_interstitialAd.Dispose ();
		}

		public void ShowInterstitial()
		{
			// Does nothing until the load callback has fired. The flag is cleared before Show so a
			// second call cannot show the same ad again. The next load starts only from the close
			// callback.
			if (_isLoaded) 
			{
				_isLoaded = false;
				_interstitialAd.Show ();
			} 
		}
	}
}
