using System.Linq;
using Courage.Enums.Game;
using Courage.UI.Game.DecorationsGenerator.Commands.GenerateFishDecorations.Components;
using Courage.UI.Game.DecorationsGenerator.States;
using UnityEngine;
using Xunit;

namespace Courage.Tests.Worlds
{
    public class FishDecorationsTests : AllWorldsTest
    {
        // Job: the Fish run shows cog-wheel groups, corner pipes and pipe groups, rats with eyes, skulls, small cog-wheels
        // and bubbles; at the boss the backdrop strips, seaweed and boss cog-wheels join while the bubbles go on.
        [Fact]
        public void FishDecorationsInCommonAndBossStates()
        {
            PlayWorld(EWorldType.Fish, 4f);
            Assert.IsType<CommonDecorationsGenerationState>(Ctrl.DecorationsGeneratorStateMachine.State);
            var shown = Shown();
            Assert.Contains("ChildsSkull", shown);
            Assert.Contains("Cogwheel2", shown);
            Assert.True(shown.Overlaps(new[] { "CornerPipeUpward1", "CornerPipeUpward2", "CornerPipeDownward" }));
            Assert.True(shown.Overlaps(new[] { "WhallPipesGroup1", "WhallPipesGroup2", "WhallPipesGroup3" }));
            Assert.True(shown.Overlaps(new[] { "StairsPipesGroup1", "StairsPipesGroup2", "StairsPipesGroup3", "StairsPipesGroup4" }));
            Assert.True(shown.Overlaps(new[] { "RatLeft", "RatRight" }));
            Assert.True(shown.Overlaps(new[] { "Bouble1", "Bouble2" }));
            Assert.NotEmpty(Waf.GoDecorationsContainer.GetComponentsInChildren<CogWheelsGroupController>());
            Assert.All(Waf.GoDecorationsContainer.GetComponentsInChildren<RatController>(), r => Assert.NotNull(r.Eye));

            Frames.Advance(8f);
            Assert.IsType<BossDecorationsGenerationState>(Ctrl.DecorationsGeneratorStateMachine.State);
            shown = Shown();
            foreach (string name in new[] { "BossBackground", "FishKusokA", "FishKusokB", "FishKusokC", "ChildsSkull", "Cogwheel2" })
                Assert.Contains(name, shown);
            Assert.True(shown.Overlaps(new[] { "Seaweed1", "Seaweed2", "Seaweed3" }));
            Assert.True(shown.Overlaps(new[] { "BossCogwheel1", "BossCogwheel2" }));
            Assert.True(shown.Overlaps(new[] { "Bouble1", "Bouble2" }));
            Assert.Empty(Errors);
        }

        // A bubble rises while it fades in and is destroyed when its lifetime (at most 10 s) ends; the bubbles' sound
        // first plays 5 to 10 s after the decorations start.
        [Fact]
        public void BubblesRiseFadeInAndLeaveAndTheirSoundPlays()
        {
            PlayWorld(EWorldType.Fish);
            var bubbles = Waf.GoDecorationsContainer.GetComponentsInChildren<FishBoubleController>();
            FishBoubleController first = bubbles[0], last = bubbles[bubbles.Length - 1];
            float y = last.transform.position.y, alpha = last.CSprite.SpriteRenderer.color.a;
            Frames.Advance(1f);
            Assert.True(last.transform.position.y > y);
            Assert.True(last.CSprite.SpriteRenderer.color.a > alpha);

            Assert.False(Sound.FishBubbles.isPlaying);
            bool played = false;
            for (int i = 0; i < 8 * 30; i++)
            {
                Frames.Step(1f / 30f);
                played |= Sound.FishBubbles.isPlaying;
            }
            Assert.True(played);
            Assert.True(first == null);
            Assert.Empty(Errors);
        }

        // Each cog-wheel turns about z by its speed per second, against its neighbour when inverted; a rat's eye sits
        // just in front of the rat and flickers, shrinking and dimming together between 80 and 100 %.
        [Fact]
        public void CogwheelsTurnByTheirSpeedAndRatsEyesFlicker()
        {
            PlayWorld(EWorldType.Fish);
            var wheels = Waf.GoDecorationsContainer.GetComponentsInChildren<CogwheelController>();
            Assert.Contains(wheels, w => w.InversedDirection);
            var before = wheels.Select(w => w.transform.localEulerAngles.z).ToArray();
            Frames.Step(0.1f);
            for (int i = 0; i < wheels.Length; i++)
                Assert.Equal((wheels[i].InversedDirection ? -0.1f : 0.1f) * wheels[i].RotationSpeed, Mathf.DeltaAngle(before[i], wheels[i].transform.localEulerAngles.z), 2);

            var rat = Waf.GoDecorationsContainer.GetComponentsInChildren<RatController>().First();
            Assert.Same(rat.EyeSpawnPoint, rat.Eye.transform.parent);
            Assert.Equal(rat.transform.position.z - 0.001f, rat.Eye.transform.position.z, 3);
            var seen = new System.Collections.Generic.HashSet<float>();
            for (int i = 0; i < 30; i++)
            {
                Frames.Step(1f / 30f);
                float scale = rat.Eye.transform.localScale.x;
                Assert.InRange(scale, 0.8f, 1f);
                Assert.Equal(scale, rat.Eye.Renderer.color.a, 3);
                seen.Add(scale);
            }
            Assert.True(seen.Count > 10);
            Assert.Empty(Errors);
        }
    }
}
