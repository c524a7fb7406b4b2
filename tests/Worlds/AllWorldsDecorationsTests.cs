using System.Collections.Generic;
using System.Linq;
using Courage.Enums.Game;
using Courage.UI.Components;
using Courage.UI.IndependentCommands;
using UnityEngine;
using Xunit;

namespace Courage.Tests.Worlds
{
    public class AllWorldsDecorationsTests : AllWorldsTest
    {
        // Pieces joined edge to edge from behind the camera's left edge to past its right edge, none left wholly behind.
        static void AssertCover(List<CSprite> pieces, Rect cam)
        {
            Assert.InRange(pieces[0].RectArea.WorldRect.xMin, float.MinValue, cam.xMin);
            Assert.InRange(pieces[0].RectArea.WorldRect.xMax, cam.xMin - 0.05f, float.MaxValue);
            Assert.InRange(pieces[pieces.Count - 1].RectArea.WorldRect.xMax, cam.xMax, float.MaxValue);
            for (int i = 1; i < pieces.Count; i++)
                Assert.InRange(pieces[i].RectArea.WorldRect.xMin - pieces[i - 1].RectArea.WorldRect.xMax, -0.02f, 0.02f);
        }

        // Job: the girl walks down along the moving vector (rising only to jump) and the camera follows her; stairs, handrails
        // and wallpapers are laid ahead of the camera's right edge and taken away behind its left edge; parallax moves the
        // wallpaper layer.
        [Fact]
        public void GirlWalksDownAndStairsHandrailsWallpapersFollowTheCamera()
        {
            PlayWorld(EWorldType.Granny);
            Transform girl = Ctrl.Girl.transform, cam = Ctrl.View.MainCamera.transform;
            Vector3 girl0 = girl.position;
            float girlDy = girl0.y - StairsLineY(girl0.x), camDx = cam.position.x - girl0.x;
            float stairsDy = Ctrl.View.StartPointOfMovingVector.position.y - Ctrl.View.StairsCentralPoint.position.y;
            CSprite firstStairs = Pieces(Waf.GoStairsContainer)[0], firstHandrail = Pieces(Waf.GoHandrailsContainer)[0];
            for (int i = 0; i < 16; i++)
            {
                Run(0.75f);
                foreach (GameObject container in new[] { Waf.GoStairsContainer, Waf.GoHandrailsContainer, Waf.GoWallpapersContainer })
                    AssertCover(Pieces(container), CameraRect);
                foreach (CSprite stairs in Pieces(Waf.GoStairsContainer))
                    Assert.Equal(StairsLineY(stairs.transform.position.x) + stairsDy, stairs.transform.position.y, 2);
                Assert.InRange(girl.position.y - StairsLineY(girl.position.x) - girlDy, -0.005f, 0.4f);
                Assert.Equal(camDx, cam.position.x - girl.position.x, 1);
            }
            Assert.InRange(girl.position.x - girl0.x, 2f, 4f);
            Assert.False(firstStairs.gameObject.activeSelf);
            Assert.False(firstHandrail.gameObject.activeSelf);

            CSprite wallpaper = Pieces(Waf.GoWallpapersContainer)[0], stairsPiece = Pieces(Waf.GoStairsContainer)[0];
            Vector3 wall0 = wallpaper.transform.position, stairs0 = stairsPiece.transform.position, cam0 = cam.position;
            Run(1f);
            Vector3 moved = cam.position - cam0;
            Assert.InRange(moved.x, 0.1f, 1f);
            Assert.InRange(wallpaper.transform.position.x - wall0.x - moved.x * wall0.z, -0.01f, 0.01f);
            Assert.InRange(wallpaper.transform.position.y - wall0.y - moved.y * wall0.z, -0.01f, 0.01f);
            Assert.Equal(stairs0, stairsPiece.transform.position);
            Assert.Empty(Errors);
        }

        // A piece that leaves the camera on the left goes back to the pool: parked inactive at -100 without its sprite,
        // its black plane with it; pieces are taken from the pool again, so walking on makes no new units.
        [Fact]
        public void PiecesBehindTheCameraGoBackToThePoolAndAreTakenAgain()
        {
            PlayWorld(EWorldType.Granny);
            Transform pool = Waf.GoPoolsContainer.transform.Find("PoolOfDecorations");
            CSprite stairs = Pieces(Waf.GoStairsContainer)[0];
            CSprite plane = Decorations("BlackPlane").First(p => Mathf.Abs(p.transform.position.x - stairs.transform.position.x) < 0.01f);
            System.Func<int> units = () => pool.childCount + new[] { Waf.GoDecorationsContainer, Waf.GoStairsContainer, Waf.GoHandrailsContainer, Waf.GoWallpapersContainer }.Sum(c => Pieces(c).Count);
            int before = units();
            float xMax = stairs.RectArea.WorldRect.xMax;
            RunUntil(() => !stairs.gameObject.activeSelf);
            Assert.InRange(CameraRect.xMin - xMax, 0f, 0.05f);
            foreach (CSprite unit in new[] { stairs, plane })
            {
                Assert.Same(pool, unit.transform.parent);
                Assert.Equal(new Vector3(-100f, -100f, -100f), unit.transform.position);
                Assert.Null(unit.SpriteRenderer.sprite);
                Assert.False(unit.gameObject.activeSelf);
            }
            Run(20f);
            Assert.Equal(before, units());
            Assert.Empty(Errors);
        }

        // The boss state opens a hole in the wall where the wallpapers ended when it started and lays no more wallpapers;
        // when the boss walks away the hole closes where the wall ended then, and the wallpapers and wall decorations go on
        // from the closing piece's end.
        [Fact]
        public void WallpaperHoleOpensWhereTheWallpapersEndAndTheyGoOnAfterItCloses()
        {
            PlayWorld(EWorldType.Granny, 3f);
            RunUntil(() => InBossState);
            float wallEnd = Ctrl.View.MainCameraXMaxOrFarestWallpaperXMax;
            RunUntil(() => Pieces(Waf.GoWallpapersContainer, "WallpaperHoleOpen").Count > 0);
            CSprite open = Pieces(Waf.GoWallpapersContainer, "WallpaperHoleOpen").Single();
            Assert.Equal(wallEnd, open.RectArea.WorldRect.xMin, 1);
            Assert.InRange(Pieces(Waf.GoWallpapersContainer, "Wallpaper").Last(w => w != open).RectArea.WorldRect.xMax, open.RectArea.WorldRect.xMin, float.MaxValue);
            Assert.Equal(open.RectArea.WorldRect.xMax, Ctrl.View.LastCreatedWallpaperXEdge, 3);
            Assert.DoesNotContain(Pieces(Waf.GoWallpapersContainer), w => w.RectArea.WorldRect.xMin > open.RectArea.WorldRect.xMin);

            Ctrl.BossEnemy.ApplyGoOutAndRelaxStateState(Ctrl.Girl);
            float wallEndNow = Ctrl.View.MainCameraXMaxOrFarestWallpaperXMax;
            RunUntil(() => Pieces(Waf.GoWallpapersContainer, "WallpaperHoleClose").Count > 0);
            Assert.False(InBossState);
            CSprite close = Pieces(Waf.GoWallpapersContainer, "WallpaperHoleClose").Single();
            Assert.Equal(wallEndNow, close.RectArea.WorldRect.xMin, 1);
            Assert.Equal(close.RectArea.WorldRect.xMax, Ctrl.View.LastCreatedWallpaperXEdge, 3);
            Assert.DoesNotContain(Decorations("BloodyHand"), h => h.RectArea.WorldRect.xMin > close.RectArea.WorldRect.xMin);
            RunUntil(() => Pieces(Waf.GoWallpapersContainer).Last() != close, 60f);
            Assert.InRange(Pieces(Waf.GoWallpapersContainer).Last().RectArea.WorldRect.xMin - close.RectArea.WorldRect.xMax, -0.02f, 0.02f);
            CSprite hand = Decorations("BloodyHand").First(h => h.transform.position.z == Depths.BloodyHands.position.z && h.RectArea.WorldRect.xMin > close.RectArea.WorldRect.xMin);
            Assert.InRange(hand.RectArea.WorldRect.xMin, close.RectArea.WorldRect.xMax - 0.1f, float.MaxValue);
            Assert.Single(Pieces(Waf.GoWallpapersContainer, "WallpaperHoleClose"));
            Assert.Empty(Errors);
        }

        // AdjustWidthAndHeight stretches the black background and the foreground vignette to the camera's view and keeps
        // them on its x/y every frame, through the boss framing's zoom; the boss background likewise.
        [Fact]
        public void BackgroundsAreStretchedToTheCameraViewAndFollowIt()
        {
            PlayWorld(EWorldType.Granny, 3f);
            var resized = Waf.GoParentContainer.GetComponentsInChildren<ResizeSpriteRendererToOrtoCameraSizeCommand>();
            Assert.Equal(new[] { "BlackBackground", "ForegroundVignette" }, resized.Select(r => r.spriteRenderer.sprite.name).OrderBy(n => n));
            Assert.Equal(Depths.BlackBackground.position.z, resized.Single(r => r.spriteRenderer.sprite.name == "BlackBackground").transform.position.z);
            RunUntil(() => InBossState);
            Frames.Step(1f / 30f);
            var boss = Waf.GoDecorationsContainer.GetComponentsInChildren<ResizeSpriteRendererToOrtoCameraSizeCommand>().Single();
            Assert.Equal("BossBackground", boss.spriteRenderer.sprite.name);
            foreach (float wait in new[] { 0f, 10f })
            {
                Run(wait);
                Rect cam = CameraRect;
                foreach (var r in resized.Append(boss))
                {
                    Bounds sprite = r.spriteRenderer.sprite.bounds;
                    Assert.Equal(cam.width, r.transform.localScale.x * sprite.size.x, 1);
                    Assert.Equal(cam.height, r.transform.localScale.y * sprite.size.y, 1);
                    Assert.Equal(cam.center.x, r.transform.position.x, 1);
                    Assert.Equal(cam.center.y, r.transform.position.y, 1);
                }
            }
            Assert.InRange(CameraRect.height, 2.8f, 3.2f);
            Assert.Empty(Errors);
        }
    }
}
