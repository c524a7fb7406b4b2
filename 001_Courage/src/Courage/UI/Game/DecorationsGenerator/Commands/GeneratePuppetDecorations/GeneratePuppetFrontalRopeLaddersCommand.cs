/*
 * Spawns rope ladder sprites, choosing FrontalRopeLadder1 or FrontalRopeLadder2 for each spawn.
 * Each ladder gets a random depth between the TvsOnStairs z and half a unit less than the Clocks
 * z. The command is registered for X parallax at the midpoint of that span. Each ladder is
 * registered for XY parallax when it is made and removed in DestroyObj. AllowToOverlayRectAreasByX
 * is not overridden, so overlap follows the base class.
 */
using Courage.Enums.Game.WorldDecorations;
using Courage.UI.Components;
using Courage.UI.Game.Factories;
using SyroLio.Core;
using SyroLio.Utils;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GeneratePuppetDecorations {
    public class GeneratePuppetFrontalRopeLaddersCommand : GameGenerateDecorativeCSpriteObjectsCommand {
        /// <summary>
        /// Defaults to T1 until OnObjectSpawned draws a random value.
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
                    decorationCSprite = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.FrontalRopeLadder1);

                    break;
                default:
                    decorationCSprite = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.FrontalRopeLadder2);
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

        protected override float NextObjXOffset => Random.Range(1f, 2f);
        protected override float TopPointOfSpawningRange => 0.4f;
        protected override float BotPointOfSpawningRange => 0.3f;

        protected override void OnObjectSpawned(CSprite obj) {
            base.OnObjectSpawned(obj);

            _generateObjType = EnumUtils.Random<EObjType>();
        }

        private float GetDepth(float percentage) {
            var _startPoint = View.Depths2DContainer.TvsOnStairs.position;
            // The far end is already a z value, unlike the start point, which is a position whose
            // z is read in the Lerp.
            var _endPoint = View.Depths2DContainer.Clocks.position.z - 0.5f;

            // Percentage 0 yields the TvsOnStairs z and 1 yields the Clocks z minus 0.5. For
            // example, with a start z of 10 and a Clocks z of 20.5, 0.5 gives 15.
            return Mathf.Lerp(_startPoint.z, _endPoint, percentage);
        }

        public enum EObjType {
            T1 = 0,
            T2 = 1
        }
    }
}
