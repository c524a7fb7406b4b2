/*
 * Checks the interstitial cycle of the AdsService singleton by booting through StartTest and
 * advancing time with Run. One test shows an ad and follows its close event and reload. The other
 * makes StandIn fail one load and checks the retry lands between 7.8 and 8.3 s after boot.
 */
using AudienceNetwork;
using Courage.UI.Ads;
using SyroLio.Core;
using Xunit;

namespace Courage.Tests.App
{
    public class AdsTests : StartTest
    {
        static AdsService Ads { get { return MonoSingleton<AdsService>.Instance; } }

        // Job 6: the interstitial loads at start-up, shows, raises its close event, and the next one loads.
        [Fact]
        public void InterstitialLoadsShowsClosesAndReloads()
        {
            Boot(0.5f);
            Assert.True(Ads.IsLoaded);
            // The count is taken before the show, so the check is relative to any earlier shows.
            int closed = 0, shown = StandIn.Shown;
            Ads.OnInterstitialAdDidClose_Event += () => closed++;

            Ads.ShowInterstitial();
            Assert.False(Ads.IsLoaded);
            Assert.Equal(shown + 1, StandIn.Shown);
            // 0.2 s is enough for the close event and the next load.
            Run(0.2f);
            Assert.Equal(1, closed);
            Assert.True(Ads.IsLoaded);
            Assert.Empty(Errors);
        }

        // A failed load is retried 8 s later.
        [Fact]
        public void FailedLoadIsRetriedAfterEightSeconds()
        {
            StandIn.FailNextLoads(1);
            Boot(0.5f);
            Assert.False(Ads.IsLoaded);
            Assert.Contains(Logs, l => l.Contains("Interstitial ad failed to load"));

            // After 7.8 s in total there is still no ad. By 8.3 s the retry has loaded it.
            Run(7.3f);
            Assert.False(Ads.IsLoaded);
            Run(0.5f);
            Assert.True(Ads.IsLoaded);
            Assert.Empty(Errors);
        }
    }
}
