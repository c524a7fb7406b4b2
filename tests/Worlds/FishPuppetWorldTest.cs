using System.Collections.Generic;
using Courage.Enums.Game;
using Courage.UI.Game.Factories;
using UnityEngine;

namespace Courage.Tests.Worlds
{
    // Starts the run the way the menu's Play does, with the given world first in the worlds' order.
    public abstract class FishPuppetWorldTest : Courage.Tests.Game.GameTest
    {
        protected void PlayWorld(EWorldType world, float bossDelay = 100f)
        {
            Random.InitState(1);
            Boot();
            Model.SavableConfigs.AppSettingsSavableConfig.TutorialsOn = false;
            var settings = Model.StaticConfigs.GameSettingsStaticConfig;
            settings.WorldsOrderList[0] = world;
            settings.BossFirstSpawningDelayRandFrom = settings.BossFirstSpawningDelayRandTo = bossDelay;
            Click("PlayBtn");
            Run(3.5f);
            Click("ContinueBtn");
            Run(1.6f);
        }

        protected static Transform Decorations { get { return WorldAttributesFactory.Instance.GoDecorationsContainer.transform; } }

        // Names of the sprites shown under the decorations container (pooled pieces carry their template's sprite).
        protected static HashSet<string> Shown()
        {
            var names = new HashSet<string>();
            foreach (var r in Decorations.GetComponentsInChildren<SpriteRenderer>())
                if (r.sprite != null && r.sprite.name != "")
                    names.Add(r.sprite.name);
            return names;
        }
    }
}
