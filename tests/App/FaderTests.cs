using UnityEngine;
using Xunit;

namespace Courage.Tests.App
{
    public class FaderTests : StartTest
    {
        // Job 7: instant show/hide; the animated show runs on unscaled time (even paused), the hide fades then deactivates.
        [Fact]
        public void FaderShowsAndHides()
        {
            Boot(0.5f);
            AppView.Instance.InstantlyShowBlackForegroundFader();
            Assert.True(Fader.gameObject.activeSelf);
            Assert.Equal(1f, Fader.color.a);
            AppView.Instance.InstantlyHideBlackForegroundFader();
            Assert.False(Fader.gameObject.activeSelf);
            Assert.Equal(0f, Fader.color.a);

            Time.timeScale = 0f;
            AppView.Instance.AnimatedShowBlackForegroundFader();
            Run(0.5f);
            Assert.InRange(Fader.color.a, 0.3f, 0.9f);
            Run(0.55f);
            Assert.Equal(1f, Fader.color.a);

            Time.timeScale = 1f;
            AppView.Instance.AnimatedHideBlackForegroundFader();
            Run(1.4f);
            Assert.True(Fader.gameObject.activeSelf);
            Run(0.15f);
            Assert.False(Fader.gameObject.activeSelf);

            // A show called while the hide still fades ends black: the hide's completion no longer switches it off.
            AppView.Instance.InstantlyShowBlackForegroundFader();
            AppView.Instance.AnimatedHideBlackForegroundFader();
            Run(0.5f);
            AppView.Instance.AnimatedShowBlackForegroundFader();
            Run(1.5f);
            Assert.True(Fader.gameObject.activeSelf);
            Assert.Equal(1f, Fader.color.a);
            Assert.Empty(Errors);
        }
    }
}
