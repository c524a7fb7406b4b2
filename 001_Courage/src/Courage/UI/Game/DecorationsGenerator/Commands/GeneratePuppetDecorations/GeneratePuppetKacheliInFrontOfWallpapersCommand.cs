/*
 * Spawns swing objects that carry a KacheliController. A single random value, _depth, sets each
 * swing's scale, z and spawn band. _depth is drawn in OnAwake and again after every spawn, so
 * InstantiateNewObj and the spawning-range properties read the same value for one object. Each
 * swing comes from the factory cache, is registered for XY parallax and gets a random swing power.
 * DestroyObj unregisters and destroys it. The command itself is registered for X parallax at the
 * midpoint between the TvsOnStairs z and the Clocks z.
 */
using Courage.Enums.Game.WorldDecorations;
using Courage.UI.Components;
using Courage.UI.Game.Commands;
using Courage.UI.Game.DecorationsGenerator.Commands.GeneratePuppetDecorations.Components;
using Courage.UI.Game.Factories;
using SyroLio.Core;
using SyroLio.Utils;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GeneratePuppetDecorations {
    public class GeneratePuppetKacheliInFrontOfWallpapersCommand : GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<KacheliController> {
        private EObjType _generateObjType;
        /// <summary>
        /// A value in 0..1, where 0 is the TvsOnStairs end and 1 is the Clocks end.
        /// </summary>
        private float _depth;

        protected override void OnAwake(object[] args) {
            base.OnAwake(args);

            UpdateDepth();
            View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this, GetDepth(0.5f));
        }

        protected override void OnReleaseResources() {
            base.OnReleaseResources();

            View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
        }

        protected override KacheliController InstantiateNewObj() {
            KacheliController decorationController;

            switch (_generateObjType) {
                case EObjType.T1:
                    decorationController = WorldAttributesFactory.Instance.CreateDecorationFromCache(EWorldAttributeType.Kacheli1).GetComponent<KacheliController>();
                    break;
                default:
                    decorationController = WorldAttributesFactory.Instance.CreateDecorationFromCache(EWorldAttributeType.Kacheli2).GetComponent<KacheliController>();
                    break;
            }
            decorationController.transform.SetParent(WorldAttributesFactory.Instance.GoDecorationsContainer.transform, true);
            // Nearer swings grow: _depth 0 scales by 3, _depth 0.5 by 2, and _depth 1 leaves the
            // scale unchanged.
            decorationController.transform.localScale *= 1f + 2f * (1f - _depth);
            decorationController.transform.SetPosZ(GetDepth(_depth));
            // Swing power falls in 0.1..0.7 for each object, and every swing starts with animation
            // speed 0.7.
            decorationController.SwingPower = Random.Range(0.1f, 0.7f);
            decorationController.AnimationSpeedOnStart = 0.7f;

            View.ParallaxController.AddObjForXYParallaxing(decorationController.transform);

            return decorationController;
        }

        protected override void DestroyObj(KacheliController obj) {
            View.ParallaxController.RemoveObjFromXYParallaxing(obj.transform);

            // The base DestroyObj is not called; the game object is destroyed directly after its
            // transform leaves the parallax list.
            Object.Destroy(obj.gameObject);
        }

        protected override float NextObjXOffset => Random.Range(0.7f, 1.4f);
        /// <summary>
        /// Top and bottom are equal and run from 0.4 at _depth 0 to 0.8 at _depth 1, so _depth 0.5
        /// gives 0.6.
        /// </summary>
        protected override float TopPointOfSpawningRange => 0.8f - 0.4f * (1f - _depth);
        protected override float BotPointOfSpawningRange => 0.8f - 0.4f * (1f - _depth);
        protected override bool AllowToOverlayRectAreasByX => true;

        protected override void OnObjectSpawned(KacheliController obj) {
            base.OnObjectSpawned(obj);

            _generateObjType = EnumUtils.Random<EObjType>();
            UpdateDepth();
        }

        private void UpdateDepth() {
            _depth = Random.Range(0f, 1f);
        }

        private float GetDepth(float percentage) {
            var _startPoint = View.Depths2DContainer.TvsOnStairs.position;
            var _endPoint = View.Depths2DContainer.Clocks.position;

            // The 0.001 offset keeps even the farthest swing from sharing the Clocks z exactly.
            return Mathf.Lerp(_startPoint.z, _endPoint.z - 0.001f, percentage);
        }

        public enum EObjType {
            T1 = 0,
            T2 = 1
        }
    }
}
