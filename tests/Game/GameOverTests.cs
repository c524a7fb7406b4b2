using Courage.UI.Game.Characters.Girl.Commands;
using Courage.UI.Game.States;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Courage.Tests.Game
{
    public class GameOverTests : GameTest
    {
        // Job 4: enemy hits empty the hearts, the one-hit-left music starts with the second heart; death is counted and
        // saved, and 3 s later the game-over popup shows the steps.
        [Fact]
        public void EnemyHitsEmptyHeartsThenDeathIsSavedAndGameOverPopUpShowsSteps()
        {
            Play();
            var girl = Ctrl.Girl;
            for (int frame = 0; frame < 900 && !girl.IsDead; frame++)
            {
                Frames.Step(1f / 30f);
                for (int h = 0; h < 3; h++)
                    Assert.Equal(h < girl.Model.Health, Ctrl.View.UIHearts[h].IsFull);
                Assert.Equal(girl.Model.Health < 2, Sound.OneHitLeftMusic.isPlaying);
            }
            Assert.IsType<GameOverState>(Ctrl.StateMachine.State);
            Assert.Equal(1, Saved.PlayerSavableConfig.Player.AmountOfDeaths);

            Run(2.8f);
            Assert.False(Active("ShareBtn"));
            Run(0.4f);
            Assert.True(Active("ShareBtn"));
            Assert.Equal(((int)(girl.Model.TimeOfLife / 0.38f)).ToString(), Find("StepsCount").GetComponent<Text>().text);
            Assert.Empty(Errors);
        }

        // Every 10th death opens the rate popup while it is wanted: OK opens the store and No clears the wish, Later keeps it;
        // each then opens the game-over popup.
        [Theory]
        [InlineData(true, "OkBtn", false)]
        [InlineData(true, "NoBtn", false)]
        [InlineData(true, "RemindLaterBtn", true)]
        [InlineData(false, null, false)]
        public void TenthDeathAsksForARatingWhileWanted(bool wanted, string button, bool stillWanted)
        {
            Play();
            Model.SavableConfigs.PlayerSavableConfig.Player.AmountOfDeaths = 9;
            Model.SavableConfigs.AppSettingsSavableConfig.NeedToShowRateGamePopUp = wanted;
            int urls = Application.OpenedUrls.Count;
            Ctrl.Girl.RecieveDamage(3f, null);
            Run(3.2f);
            Assert.Equal(wanted, Active("OkBtn"));
            if (wanted)
                Click(button);
            Assert.Equal(stillWanted, Saved.AppSettingsSavableConfig.NeedToShowRateGamePopUp);
            Assert.Equal(button == "OkBtn" ? urls + 1 : urls, Application.OpenedUrls.Count);
            if (button == "OkBtn")
                Assert.Equal("market://details?id=com.evneren.courage", Application.OpenedUrls[urls]);
            Assert.True(Active("ShareBtn"));
            Assert.Empty(Errors);
        }

        // Share hands the steps text to the share intent; Restart waits out the ad window, then reloads the first world
        // without the story and with a fresh girl; after the next death Exit fades to the menu.
        [Fact]
        public void GameOverPopUpSharesRestartsAndExits()
        {
            Play();
            // Dying before any jump ends the jump-over command at once, not on a landing that never comes.
            var jump = Ctrl.Girl.GetComponentInChildren<GirlJumpOverCrawlingEnemiesCommand>();
            Ctrl.Girl.RecieveDamage(3f, null);
            Assert.False(jump.IsRunning);
            Run(3.2f);
            int steps = (int)(Ctrl.Girl.Model.TimeOfLife / 0.38f);
            Click("ShareBtn");
            Assert.Contains(AndroidJavaObject.Calls, c => c.Contains("I descended " + steps + " steps into The Empty."));

            var dead = Ctrl;
            Click("RestartBtn");
            Run(1.5f);
            Assert.Same(dead, Ctrl);
            Run(1.5f);
            Click("RestartBtn");
            Run(1.2f);
            Assert.NotSame(dead, Ctrl);
            Assert.False(Ctrl.Params.ShowStoryText);
            Assert.Equal(Model.StaticConfigs.GameSettingsStaticConfig.WorldsOrderList[0], Ctrl.Model.CurrentWorldType);
            Assert.IsType<GamePlayVsEnemiesState>(Ctrl.StateMachine.State);
            Assert.Equal(3f, Ctrl.Girl.Model.Health);

            Ctrl.Girl.RecieveDamage(3f, null);
            Run(3.2f);
            Click("ExitBtn");
            Run(1.2f);
            Assert.Equal("Menu", Scene);
            Assert.Empty(Errors);
        }
    }
}
