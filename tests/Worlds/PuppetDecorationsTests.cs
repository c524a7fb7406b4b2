using Courage.Enums.Game;
using Courage.UI.Game.DecorationsGenerator.Commands.GeneratePuppetDecorations.Components;
using Courage.UI.Game.DecorationsGenerator.States;
using Courage.UI.IndependentCommands;
using UnityEngine;
using Xunit;

namespace Courage.Tests.Worlds
{
    public class PuppetDecorationsTests : AllWorldsTest
    {
        // Job: the Puppet run shows its props (stair decals, skittles, balls, ladders, flags or curtains, swings,
        // balloons); at the boss the backdrop strips, ash, fog, boss pieces, the red vignette and the spotlights join.
        [Fact]
        public void PuppetDecorationsInCommonAndBossStates()
        {
            PlayWorld(EWorldType.Puppet, 4f);
            Assert.IsType<CommonDecorationsGenerationState>(Ctrl.DecorationsGeneratorStateMachine.State);
            var shown = Shown();
            foreach (string name in new[] { "StairsDecals", "Kegla", "Kacheli1", "Baloon1" })
                Assert.Contains(name, shown);
            Assert.True(shown.Overlaps(new[] { "PuppetBall1", "PuppetBall2" }));
            Assert.True(shown.Overlaps(new[] { "FrontalRopeLadder1", "FrontalRopeLadder2" }));
            Assert.True(shown.Overlaps(new[] { "Flazhki1", "Flazhki2", "Curtain1", "Curtain2" }));

            Frames.Advance(8f);
            Assert.IsType<BossDecorationsGenerationState>(Ctrl.DecorationsGeneratorStateMachine.State);
            shown = Shown();
            foreach (string name in new[] { "BossBackground", "PuppetKusokA", "PuppetKusokB", "BossRopeLadder", "BossFlazhki",
                "Draperija", "BossKachelki2", "Pepel", "Tuman", "PuppetRedViniet", "StairsDecals", "Kegla" })
                Assert.Contains(name, shown);
            Assert.True(shown.Overlaps(new[] { "BigKegla", "BigBlueBall", "BigRedBall" }));
            Assert.NotNull(Waf.GoDecorationsContainer.GetComponentInChildren<PuppetBossSpotLishtsController>());
            Assert.Empty(Errors);
        }

        // Each swing and balloon hands its power, picked by its generator, to the animator's state behaviour, which
        // sets the animator parameter; the start speed becomes the animator's speed. No bubbles' sound off the Fish world.
        [Fact]
        public void SwingsAndBalloonsPassTheirPowerToTheAnimator()
        {
            PlayWorld(EWorldType.Puppet);
            for (int i = 0; i < 9 * 30; i++)
            {
                Frames.Step(1f / 30f);
                Assert.False(Sound.FishBubbles.isPlaying);
            }
            var swings = Waf.GoDecorationsContainer.GetComponentsInChildren<KacheliController>();
            var balloons = Waf.GoDecorationsContainer.GetComponentsInChildren<BaloonController>();
            Assert.NotEmpty(swings);
            Assert.NotEmpty(balloons);
            foreach (var k in swings)
            {
                Assert.InRange(k.SwingPower, 0.1f, 0.7f);
                Assert.Equal(k.SwingPower, k.Animator.GetFloat("SwingPower"));
                Assert.Equal(0.7f, k.Animator.speed);
            }
            foreach (var b in balloons)
            {
                Assert.InRange(b.AmplitudePower, 0.3f, 0.7f);
                Assert.Equal(b.AmplitudePower, b.Animator.GetFloat("AmplitudePower"));
                Assert.Equal(1f, b.Animator.speed);
            }
            Assert.Empty(Errors);
        }

        // At the boss the three spotlights sit at their depths, keep their place relative to the moving camera and
        // flicker between the alphas their controller allows; the red vignette is stretched over the camera view.
        [Fact]
        public void SpotlightsFollowTheCameraAndFlickerAndTheRedVignetteCoversTheView()
        {
            PlayWorld(EWorldType.Puppet, 2f);
            Frames.Advance(3f);
            var lights = Waf.GoDecorationsContainer.GetComponentInChildren<PuppetBossSpotLishtsController>();
            var depths = Ctrl.View.Depths2DContainer;
            Assert.Equal(depths.Wallpapers.position.z + 0.009f, lights.SpotLights[0].transform.position.z, 4);
            Assert.Equal(depths.Wallpapers.position.z + 0.011f, lights.SpotLights[1].transform.position.z, 4);
            Assert.Equal(depths.GrannyKusokB.position.z - 0.001f, lights.SpotLights[2].transform.position.z, 4);

            Transform cam = Ctrl.View.MainCamera.transform;
            Vector2 camFrom = cam.position, offset = lights.transform.position - cam.position;
            var alphas = new System.Collections.Generic.HashSet<float>();
            for (int i = 0; i < 60; i++)
            {
                Frames.Step(1f / 30f);
                float a = lights.SpotLights[1].GetComponent<SpriteRenderer>().material.color.a;
                Assert.InRange(a, 0.4f, 1f);
                alphas.Add(a);
            }
            Assert.True(Vector2.Distance(camFrom, cam.position) > 0.2f);
            Assert.Equal(0f, Vector2.Distance(offset, lights.transform.position - cam.position), 1);
            Assert.True(alphas.Count > 10);

            var vignette = Waf.GoDecorationsContainer.transform.Find("PuppetRedViniet(Clone)(Clone)");
            Rect view = Ctrl.View.MainCameraRect;
            Vector2 size = vignette.GetComponent<SpriteRenderer>().bounds.size;
            Assert.Equal(view.size.x, size.x, 2);
            Assert.Equal(view.size.y, size.y, 2);
            Assert.Equal(EResizingType.AdjustWidthAndHeight, vignette.GetComponent<ResizeSpriteRendererToOrtoCameraSizeCommand>().ResizingType);
            Assert.Empty(Errors);
        }
    }
}
