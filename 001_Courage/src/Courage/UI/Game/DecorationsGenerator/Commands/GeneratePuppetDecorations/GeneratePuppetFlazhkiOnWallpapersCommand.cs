/*
 * Spawns Flazhki sprites on the wallpaper plane, and every sprite sits at the Clocks z, the same
 * depth the command registers with the parallax controller in OnAwake. Each sprite is tilted by up
 * to 30 degrees either way and scaled by a random factor, then registered for XY parallax.
 * DestroyObj unregisters it. After each spawn the next type is drawn at random. When the command
 * finishes, the rightmost live sprite is faded out.
 */
using Courage.Enums.Game.WorldDecorations;
using Courage.UI.Components;
using Courage.UI.Game.Factories;
using SyroLio.Core;
using SyroLio.Utils;
using UnityEngine;
using DG.Tweening;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GeneratePuppetDecorations {
    public class GeneratePuppetFlazhkiOnWallpapersCommand : GameGenerateDecorativeCSpriteObjectsCommand {
        private EObjType _generateObjType;

        protected override void OnAwake(object[] args) {
            base.OnAwake(args);

            View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this, GetDepth());
        }

        protected override void OnReleaseResources() {
            base.OnReleaseResources();

            View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
        }

        protected override CSprite InstantiateNewObj() {
            CSprite decorationCSprite;

            switch (_generateObjType) {
                case EObjType.T1:
                    decorationCSprite = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.Flazhki1);

                    break;
                default:
                    decorationCSprite = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.Flazhki2);
                    break;
            }
            decorationCSprite.transform.Rotate(0, 0, Random.Range(-30f, 30f));
            // Multiplies the existing scale, so a factory scale of 1 becomes a value between 0.75
            // and 1.05.
            decorationCSprite.transform.localScale *= Random.Range(0.75f, 1.05f);
            decorationCSprite.transform.SetPosZ(GetDepth());

            View.ParallaxController.AddObjForXYParallaxing(decorationCSprite.transform);

            return decorationCSprite;
        }

        protected override void DestroyObj(CSprite obj) {
            base.DestroyObj(obj);

            View.ParallaxController.RemoveObjFromXYParallaxing(obj.transform);
        }

        public override void FinishCommandOnAllObjsDestroyed() {
            base.FinishCommandOnAllObjsDestroyed();

            // The null checks guard the fade, so nothing fades when there is no active object.
            if (MostRightActiveObj != null && MostRightActiveObj.RectArea != null) {
                MostRightActiveObj.SpriteRenderer.DOFade(0, 0.4f);
            }
        }

        protected override float NextObjXOffset => Random.Range(1f, 2.5f);
        protected override float TopPointOfSpawningRange => 0.6f;
        /// <summary>
        /// Top 0.6 and bottom 0.3 give a taller vertical band than the 0.85 and 0.8 of the front
        /// Flazhki command.
        /// </summary>
        protected override float BotPointOfSpawningRange => 0.3f;
        protected override bool AllowToOverlayRectAreasByX => true;

        protected override void OnObjectSpawned(CSprite obj) {
            base.OnObjectSpawned(obj);

            _generateObjType = EnumUtils.Random<EObjType>();
        }

        /// <summary>
        /// The same value is used for the command's registration and for every sprite, so all of
        /// them lie in one z plane.
        /// </summary>
        private float GetDepth() {
            return View.Depths2DContainer.Clocks.position.z;
        }

        public enum EObjType {
            T1 = 0,
            T2 = 1
        }
    }
}
