using System;
using System.Collections.Generic;
using System.Linq;
using Courage.Enums.Game;
using Courage.UI.Components;
using Courage.UI.Game.Components;
using Courage.UI.Game.DecorationsGenerator.States;
using Courage.UI.Game.Factories;
using UnityEngine;

namespace Courage.Tests.Worlds
{
    // Starts the run the way the menu's Play does, with the given world first in the worlds' order; the girl gets hearts
    // enough to outlast the test.
    public abstract class AllWorldsTest : Courage.Tests.Game.GameTest
    {
        protected void PlayWorld(EWorldType world, float bossDelay = 100f)
        {
            Play(false, bossDelay, world);
            var settings = Model.StaticConfigs.GameSettingsStaticConfig;
            settings.BossSubsequentSpawningDelayRandFrom = settings.BossSubsequentSpawningDelayRandTo = 100f;
            Ctrl.Girl.Model.Health = 1000f;
        }

        protected static WorldAttributesFactory Waf { get { return WorldAttributesFactory.Instance; } }
        protected static Rect CameraRect { get { return Ctrl.View.MainCameraRect; } }
        protected static Depths2DContainer Depths { get { return Ctrl.View.Depths2DContainer; } }
        protected static bool InBossState { get { return Ctrl.DecorationsGeneratorStateMachine.State is BossDecorationsGenerationState; } }

        // The active pieces under a container whose sprite name starts with prefix, left to right.
        protected static List<CSprite> Pieces(GameObject container, string prefix = "")
        {
            return container.GetComponentsInChildren<CSprite>()
                .Where(c => c.gameObject.activeInHierarchy && c.SpriteRenderer.sprite != null && c.SpriteRenderer.sprite.name.StartsWith(prefix))
                .OrderBy(c => c.RectArea.WorldRect.xMin).ToList();
        }

        protected static List<CSprite> Decorations(string prefix) { return Pieces(Waf.GoDecorationsContainer, prefix); }

        protected static HashSet<string> Shown()
        {
            return new HashSet<string>(Waf.GoDecorationsContainer.GetComponentsInChildren<SpriteRenderer>()
                .Where(r => r.gameObject.activeInHierarchy && r.sprite != null).Select(r => r.sprite.name));
        }

        // The stairs line: through StairsCentralPoint along the moving vector.
        protected static float StairsLineY(float x)
        {
            Vector3 c = Ctrl.View.StairsCentralPoint.position, v = Ctrl.Model.MovingVector;
            return c.y + (x - c.x) * v.y / v.x;
        }

        // 1/20 s frames (the Fish and Puppet checks were timed at 1/30 s: they call Frames.Advance).
        protected static new void Run(float seconds) { Frames.Advance(seconds, 1f / 20f); }

        protected static void RunUntil(Func<bool> done, float seconds = 30f) { RunUntil(done, seconds, 1f / 20f); }
    }
}
