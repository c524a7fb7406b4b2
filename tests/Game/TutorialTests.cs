using System.Collections.Generic;
using Courage.Enums;
using Courage.UI.Game.PopUps;
using Courage.UI.Game.States;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Courage.Tests.Game
{
    public class TutorialTests : GameTest
    {
        // Job 7: while tutorials are on, GameBegin, FirsCrawling, FirsBoss and FirsBossAttack each pause the game once
        // with their own hint; Continue marks the tutorial done, saves it and eases time back.
        [Fact]
        public void EachTutorialPausesOnceAndContinueSavesIt()
        {
            Play(true, 6f);
            Ctrl.Girl.Model.Health = 1000f;
            var seen = new List<ETutorialType>();
            for (int i = 0; i < 400 && seen.Count < 4; i++)
            {
                Run(0.1f);
                if (Time.timeScale > 0f)
                    continue;
                GameTutorialPopUp popUp = null;
                foreach (var p in Object.FindObjectsOfType<GameTutorialPopUp>())
                    if (p.Params != null && !seen.Contains(p.Params.TutorialType))
                        popUp = p;
                ETutorialType type = popUp.Params.TutorialType;
                seen.Add(type);
                foreach (Text hint in popUp.GetComponentsInChildren<Text>(true))
                    Assert.Equal(hint.name == type + "Txt", hint.gameObject.activeSelf);
                StandInInput.Click(popUp.transform.Find("ContinueBtn").gameObject);
                Assert.True(Saved.PlayerSavableConfig.Player.MapTutorialsToCompletionStatus[type]);
                Run(0.9f);
                Assert.Equal(1f, Time.timeScale);
            }
            Assert.Equal(new[] { ETutorialType.GameBegin, ETutorialType.FirsCrawling, ETutorialType.FirsBoss, ETutorialType.FirsBossAttack }, seen);
            Assert.Empty(Errors);
        }

        // Job 8: the level progress indicator shows the world's boss icon and fills a third over the boss delay of round 1;
        // with tutorials off nothing pauses the run.
        [Fact]
        public void ProgressIndicatorFillsAThirdOverTheBossDelay()
        {
            Play(false, 8f);
            Ctrl.Girl.Model.Health = 1000f;
            Image fill = Find("FillLine").GetComponent<Image>();
            Assert.Equal("GrannyIcon", Find("BossSymbol").GetComponent<Image>().sprite.name);
            Run(3.9f);
            Assert.Equal(1f / 6f, fill.fillAmount, 1);
            Assert.Equal(1f, Time.timeScale);
            Run(4.3f);
            Assert.IsType<GamePlayVsBossState>(Ctrl.StateMachine.State);
            Assert.Equal(1f / 3f, fill.fillAmount, 2);
            Assert.Empty(Errors);
        }
    }
}
