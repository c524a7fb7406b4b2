using Courage.UI.Game;
using UnityEngine;

namespace Courage.Tests.Game
{
    // Plays from the menu's Play through the intro story into the first world's run, as a player does.
    public abstract class GameTest : Courage.Tests.App.StartTest
    {
        protected static GameSceneController Ctrl { get { return GameSceneController.Instance; } }

        protected void Play(bool tutorials = false, float bossDelay = 0f)
        {
            Random.InitState(1);
            Boot();
            Model.SavableConfigs.AppSettingsSavableConfig.TutorialsOn = tutorials;
            var settings = Model.StaticConfigs.GameSettingsStaticConfig;
            if (bossDelay > 0f)
                settings.BossFirstSpawningDelayRandFrom = settings.BossFirstSpawningDelayRandTo = bossDelay;
            Click("PlayBtn");
            Run(3.5f);
            Click("ContinueBtn");
            Run(1.6f);
        }

        protected static Configs.SavableConfigs Saved { get { return new Configs.SavableConfigs(); } }
    }
}
