using System;
using Courage.Enums.Game;
using Courage.UI.Game;
using UnityEngine;

namespace Courage.Tests.Game
{
    // Plays from the menu's Play through the intro story into the first world's run, as a player does.
    public abstract class GameTest : Courage.Tests.App.StartTest
    {
        protected static GameSceneController Ctrl { get { return GameSceneController.Instance; } }

        // Boots seeded, with tutorials on or off, the first boss delay (0: as configured) and the world put first in the order.
        protected void Boot(bool tutorials, float bossDelay, EWorldType? world = null)
        {
            UnityEngine.Random.InitState(1);
            Boot();
            Model.SavableConfigs.AppSettingsSavableConfig.TutorialsOn = tutorials;
            var settings = Model.StaticConfigs.GameSettingsStaticConfig;
            if (world.HasValue)
                settings.WorldsOrderList[0] = world.Value;
            if (bossDelay > 0f)
                settings.BossFirstSpawningDelayRandFrom = settings.BossFirstSpawningDelayRandTo = bossDelay;
        }

        protected void Play(bool tutorials = false, float bossDelay = 0f, EWorldType? world = null)
        {
            Boot(tutorials, bossDelay, world);
            Click("PlayBtn");
            Run(3.5f);
            Click("ContinueBtn");
            Run(1.6f);
        }

        protected static Configs.SavableConfigs Saved { get { return new Configs.SavableConfigs(); } }

        // Runs frames of the step until the condition holds or the time is up; true if it held.
        protected static bool RunUntil(Func<bool> done, float seconds, float step, Action eachFrame = null)
        {
            for (float t = 0f; t < seconds; t += step)
            {
                if (done())
                    return true;
                eachFrame?.Invoke();
                Frames.Step(step);
            }
            return done();
        }

        // Holds the light on a world point (the finger follows it frame by frame).
        protected static void Aim(Vector3 world) { Input.SimulateTouch(Ctrl.View.MainCamera.WorldToScreenPoint(world)); }
    }
}
