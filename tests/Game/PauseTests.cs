using AudienceNetwork;
using Courage.UI.Game.States;
using UnityEngine;
using Xunit;

namespace Courage.Tests.Game
{
    public class PauseTests : GameTest
    {
        static bool IsOn(string toggle) { return Find(toggle).transform.Find("On").gameObject.activeSelf; }

        // Job 6: the pause button eases time to 0 and opens the popup with the saved settings; its glass covers the HUD's
        // pause button, its toggles save; Resume eases time back to 1 and the popup closes.
        [Fact]
        public void PauseStopsTimeTogglesSaveAndResumeRestoresIt()
        {
            Play();
            Click("BtnPause");
            Run(0.6f);
            Assert.Equal(0f, Time.timeScale);
            Assert.True(IsOn("SoundBtn") && IsOn("MusicBtn") && !IsOn("TutorialBtn"));
            Vector3 at = Ctrl.Girl.transform.position;
            Run(1f);
            Assert.Equal(at, Ctrl.Girl.transform.position);
            Assert.False(Click("BtnPause"));

            Click("SoundBtn");
            Click("MusicBtn");
            Click("TutorialBtn");
            var saved = Saved.AppSettingsSavableConfig;
            Assert.False(saved.SoundOn);
            Assert.False(saved.MusicOn);
            Assert.True(saved.TutorialsOn);

            Click("ResumeBtn");
            Run(0.4f);
            Assert.InRange(Time.timeScale, 0.1f, 0.9f);
            Run(0.5f);
            Assert.Equal(1f, Time.timeScale);
            Run(3f);
            Assert.False(Active("ResumeBtn"));
            Assert.NotEqual(at, Ctrl.Girl.transform.position);
            Assert.Empty(Errors);
        }

        // Restart with an ad loaded shows the interstitial every other time, then reloads the first world; Exit fades to the menu.
        [Fact]
        public void RestartShowsAnAdEveryOtherTimeAndExitGoesToMenu()
        {
            Play();
            int shown = StandIn.Shown;
            foreach (bool adNext in new[] { false, true })
            {
                var before = Ctrl;
                Click("BtnPause");
                Run(0.6f);
                Click("RestartBtn");
                Run(1.6f);
                Assert.Equal(shown + 1, StandIn.Shown);
                Assert.Equal(adNext, Saved.AppSettingsSavableConfig.IsShowAdsOnPauseMenuRestartClick);
                Assert.NotSame(before, Ctrl);
                Assert.IsType<GamePlayVsEnemiesState>(Ctrl.StateMachine.State);
                Assert.Equal(Model.StaticConfigs.GameSettingsStaticConfig.WorldsOrderList[0], Ctrl.Model.CurrentWorldType);
                Assert.Equal(1f, Time.timeScale);
            }

            Click("BtnPause");
            Run(0.6f);
            Click("ExitBtn");
            Run(1.2f);
            Assert.Equal("Menu", Scene);
            Assert.Equal(1f, Time.timeScale);
            Assert.Empty(Errors);
        }
    }
}
