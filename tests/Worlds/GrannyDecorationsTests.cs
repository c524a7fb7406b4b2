using System.Collections.Generic;
using System.Linq;
using Courage.Enums.Game;
using Courage.UI.Components;
using UnityEngine;
using Xunit;

namespace Courage.Tests.Worlds
{
    public class GrannyDecorationsTests : AllWorldsTest
    {
        // Each piece of the kind lies at one of two depths: on the wall above the stairs line or under the stairs below it.
        static void AssertWallAndUnderStairs(string prefix, float wallZ, float underZ)
        {
            List<CSprite> pieces = Decorations(prefix);
            Assert.Contains(pieces, p => p.transform.position.z == wallZ);
            Assert.Contains(pieces, p => p.transform.position.z == underZ);
            foreach (CSprite p in pieces)
                Assert.Equal(p.transform.position.z == wallZ, p.transform.position.y > StairsLineY(p.transform.position.x));
            Assert.All(pieces, p => Assert.Contains(p.transform.position.z, new[] { wallZ, underZ }));
        }

        // Job: in the common state bloody hands and writings, clocks, pictures and TVs hang on the wall and lie under the
        // stairs, and the boss icon comes before the boss; the boss state brings its background, strips, blurry pieces and
        // fog and the vignette, while the wall's clocks are no longer made.
        [Fact]
        public void GrannyDecorationsInTheCommonAndBossStates()
        {
            PlayWorld(EWorldType.Granny, 6f);
            AssertWallAndUnderStairs("BloodyHand", Depths.BloodyHands.position.z, Depths.BloodyHandsOnStairs.position.z);
            AssertWallAndUnderStairs("BloodyWrightings", Depths.BloodyHands.position.z + 0.001f, Depths.BloodyHandsOnStairs.position.z + 0.001f);
            AssertWallAndUnderStairs("Picture", Depths.Pictures.position.z, Depths.ClocksOnStairs.position.z);
            Assert.All(Decorations("Clock"), c => Assert.Equal(Depths.Clocks.position.z, c.transform.position.z));
            var seen = new HashSet<string>();
            RunUntil(() => { seen.UnionWith(Shown()); return InBossState; });
            foreach (string kind in new[] { "BloodyHand", "BloodyWrightings", "ClockWooden", "ClockCat", "Picture", "Tv", "GrannyIcon" })
                Assert.Contains(seen, n => n.StartsWith(kind));

            var clocks = new HashSet<CSprite>(Decorations("Clock"));
            Run(8f);
            foreach (string kind in new[] { "BossBackground", "KusokA", "KusokB", "KusokC", "ObjectA", "BlurryClockB", "BlurryClockC", "BlurryShkaf", "Tuman", "GrannyVignette" })
                Assert.Contains(Shown(), n => n.StartsWith(kind));
            Assert.Subset(clocks, new HashSet<CSprite>(Decorations("Clock")));
            Assert.Empty(Errors);
        }

        // Boss strips sit at their depth, ride with the camera mount on y and drift with the camera on x by their depth;
        // when the boss walks away they are finished: the rightmost strip fades out 25 s later, the vignette is gone by
        // then and the boss background is destroyed at 30 s.
        [Fact]
        public void BossStripsFollowTheMountAndGoAfterTheBoss()
        {
            PlayWorld(EWorldType.Granny, 3f);
            RunUntil(() => InBossState);
            Run(6f);
            CSprite strip = Decorations("KusokA").Last();
            Transform mount = Ctrl.Girl.View.CameraMount, cam = Ctrl.View.MainCamera.transform;
            Assert.Equal(Depths.GrannyKusokA.position.z, strip.transform.position.z);
            Vector3 strip0 = strip.transform.position, mount0 = mount.position, cam0 = cam.position;
            Run(3f);
            Assert.Equal(strip0.y + mount.position.y - mount0.y, strip.transform.position.y, 3);
            Assert.InRange(strip.transform.position.x - strip0.x - (cam.position.x - cam0.x) * strip0.z, -0.01f, 0.01f);

            GameObject background = Waf.GoDecorationsContainer.GetComponentsInChildren<SpriteRenderer>().Single(r => r.sprite.name == "BossBackground").gameObject;
            Ctrl.BossEnemy.ApplyGoOutAndRelaxStateState(Ctrl.Girl);
            RunUntil(() => !InBossState, 1f);
            strip = Decorations("KusokA").Last();
            Run(24.5f);
            Assert.Equal(1f, strip.SpriteRenderer.color.a);
            Assert.DoesNotContain("GrannyVignette", Shown());
            Run(1f);
            Assert.Equal(0f, strip.SpriteRenderer.color.a);
            Assert.True(Decorations("KusokA").First().SpriteRenderer.color.a == 1f);
            Run(4f);
            Assert.True(background != null);
            Run(1f);
            Assert.True(background == null);
            Assert.Empty(Errors);
        }
    }
}
