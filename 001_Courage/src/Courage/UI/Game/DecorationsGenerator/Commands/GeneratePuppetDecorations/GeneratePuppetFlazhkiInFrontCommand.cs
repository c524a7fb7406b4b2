/*
 * Spawns Flazhki1 or Flazhki2 sprites between the HospitalNearestDropCountersEdge and
 * HospitalFarestDropCountersEdge depths and ties them to the parallax controller. The command is
 * registered for X parallax at the midpoint depth. Each sprite gets its own random depth in the
 * same span and is registered for XY parallax until DestroyObj removes it. The type of the next
 * sprite is drawn again at random after every spawn. When the command finishes after all objects
 * are destroyed, the rightmost live sprite fades out.
 */
using Courage.Enums.Game.WorldDecorations;
using Courage.UI.Components;
using Courage.UI.Game.Factories;
using SyroLio.Core;
using SyroLio.Utils;
using UnityEngine;
using DG.Tweening;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GeneratePuppetDecorations {
    public class GeneratePuppetFlazhkiInFrontCommand : GameGenerateDecorativeCSpriteObjectsCommand {
        /// <summary>
        /// Defaults to T1, the zero value, until OnObjectSpawned first redraws it.
        /// </summary>
        private EObjType _generateObjType;

        protected override void OnAwake(object[] args) {
            base.OnAwake(args);

            View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this, GetDepth(0.5f));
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
            decorationCSprite.transform.SetPosZ(GetDepth(Random.Range(0f, 1f)));

            View.ParallaxController.AddObjForXYParallaxing(decorationCSprite.transform);

            return decorationCSprite;
        }

        protected override void DestroyObj(CSprite obj) {
            base.DestroyObj(obj);

            View.ParallaxController.RemoveObjFromXYParallaxing(obj.transform);
        }

        public override void FinishCommandOnAllObjsDestroyed() {
            base.FinishCommandOnAllObjsDestroyed();

            // Fades the rightmost sprite's alpha to zero over 0.4 seconds with DOTween, but only
            // when that object and its RectArea exist.
            if (MostRightActiveObj != null && MostRightActiveObj.RectArea != null) {
                MostRightActiveObj.SpriteRenderer.DOFade(0, 0.4f);
            }
        }

        protected override float NextObjXOffset => Random.Range(1f, 2f);
        protected override float TopPointOfSpawningRange => 0.85f;
        protected override float BotPointOfSpawningRange => 0.8f;
        protected override bool AllowToOverlayRectAreasByX => true;

        protected override void OnObjectSpawned(CSprite obj) {
            base.OnObjectSpawned(obj);

            _generateObjType = EnumUtils.Random<EObjType>();
        }

        /// <summary>
        /// Interpolates z from the nearest edge (0) to the farthest edge (1): with edges at z 2 and
        /// 6, a percentage of 0.5 gives 4. Mathf.Lerp clamps the percentage to 0..1.
        /// </summary>
        private float GetDepth(float percentage) {
            var _startPoint = View.Depths2DContainer.HospitalNearestDropCountersEdge.position;
            var _endPoint = View.Depths2DContainer.HospitalFarestDropCountersEdge.position;

            return Mathf.Lerp(_startPoint.z, _endPoint.z, percentage);
        }

        public enum EObjType {
            T1 = 0,
            T2 = 1
        }
    }
}
