using System.Collections.Generic;
using System.Linq;
using Courage.Enums.Game;
using Courage.UI.Components;
using Courage.UI.IndependentCommands;
using UnityEngine;
using Xunit;

namespace Courage.Tests.Worlds
{
    public class HospitalDecorationsTests : AllWorldsTest
    {
        static void AssertDepthsIn(string prefix, float from, float to)
        {
            Assert.NotEmpty(Decorations(prefix));
            Assert.All(Decorations(prefix), p => Assert.InRange(p.transform.position.z, from, to));
        }

        // Job: in the common state drop counters stand before and behind the stairs, X pictures and posters hang on the
        // wall, tiles lie on the wall and the stairs and wheelchairs stand on and under them; the boss state brings its
        // background, strips, far and big tiles, XB pictures, snowflakes, fog and the smoke stretched over the view, while
        // posters are no longer made.
        [Fact]
        public void HospitalDecorationsInTheCommonAndBossStates()
        {
            PlayWorld(EWorldType.Hospital, 6f);
            AssertDepthsIn("DropCounter", Depths.HospitalNearestDropCountersEdge.position.z, Depths.HospitalFarestDropCountersEdgeBehindStairs.position.z);
            Assert.Contains(Decorations("DropCounter"), d => d.transform.position.z <= Depths.HospitalFarestDropCountersEdge.position.z);
            Assert.Contains(Decorations("DropCounter"), d => d.transform.position.z >= Depths.Stairs.position.z);
            AssertDepthsIn("XPicture", Depths.ClocksOnStairs.position.z, Depths.Pictures.position.z);
            AssertDepthsIn("PosterPicture", Depths.Pictures.position.z + 0.001f, Depths.Pictures.position.z + 0.001f);
            AssertDepthsIn("Plitka1", Depths.Stairs.position.z - 0.001f, Depths.Stairs.position.z - 0.001f);
            AssertDepthsIn("Plitka2", Depths.Wallpapers.position.z - 0.001f, Depths.Wallpapers.position.z - 0.001f);
            AssertDepthsIn("Wheelchair", Depths.TvsOnStairs.position.z - 2f, Depths.Handrails.position.z - 0.01f);
            var seen = new HashSet<string>();
            RunUntil(() => { seen.UnionWith(Shown()); return InBossState; });
            Assert.Contains("HospitalIcon", seen);

            var posters = new HashSet<CSprite>(Decorations("PosterPicture"));
            Run(8f);
            foreach (string kind in new[] { "BossBackground", "HospitalKusokA", "HospitalKusokB", "HospitalKusokC", "BigTiles1", "FarTiles", "XBPicture", "Snowflakes", "Tuman", "Dymka", "GrannyVignette" })
                Assert.Contains(Shown(), n => n.StartsWith(kind));
            Assert.Subset(posters, new HashSet<CSprite>(Decorations("PosterPicture")));
            var smoke = Waf.GoDecorationsContainer.GetComponentsInChildren<ResizeSpriteRendererToOrtoCameraSizeCommand>().Single(r => r.spriteRenderer.sprite.name == "Dymka");
            Assert.Equal(CameraRect.height, smoke.transform.localScale.y * smoke.spriteRenderer.sprite.bounds.size.y, 1);
            Assert.Equal(Depths.GrannyKusokB.position.z + 0.01f, smoke.transform.position.z, 4);
            Assert.Empty(Errors);
        }

        // A fog piece starts clear beside the camera mount, fades in over 3 s, rides with the mount while it sways, fades
        // out over its last 3 s and goes back to the pool; the next piece comes 3 s before the last one ends.
        [Fact]
        public void FogFadesInFollowsTheMountAndGoesBackToThePool()
        {
            PlayWorld(EWorldType.Hospital, 3f);
            float z = Depths.Bosses.position.z - 0.05f;
            RunUntil(() => Decorations("Tuman").Any(t => t.transform.position.z == z));
            CSprite fog = Decorations("Tuman").Single(t => t.transform.position.z == z);
            Transform mount = Ctrl.Girl.View.CameraMount, pool = Waf.GoPoolsContainer.transform.Find("PoolOfDecorations");
            Assert.InRange(fog.SpriteRenderer.color.a, 0f, 0.05f);
            Assert.InRange(fog.transform.position.x - mount.position.x, 0.48f - 1f, 0.48f + 1f);
            Assert.InRange(fog.transform.position.y - mount.position.y, -0.7f - 0.13f, -0.7f + 0.13f);
            Run(3.1f);
            Assert.Equal(1f, fog.SpriteRenderer.color.a);
            Assert.InRange(fog.transform.position.x - mount.position.x, 0.48f - 1f, 0.48f + 1f);
            Assert.InRange(fog.transform.position.y - mount.position.y, -0.7f - 0.13f, -0.7f + 0.13f);
            RunUntil(() => fog.SpriteRenderer.color.a < 1f, 10f);
            Assert.Equal(2, Decorations("Tuman").Count(t => t.transform.position.z == z));
            Run(2.9f);
            Assert.True(fog.gameObject.activeSelf);
            Run(0.2f);
            Assert.Same(pool, fog.transform.parent);
            Assert.Null(fog.GetComponent<ChangeTargetPositionRelativelyToReferenceCommand>());
            Assert.Empty(Errors);
        }
    }
}
