/*
 * Spawns a row of curtain sprites and keeps each one in the parallax system while it lives.
 * OnAwake registers the command for X parallax at a depth half a unit less than the Clocks z, and
 * OnReleaseResources removes that registration. InstantiateNewObj builds each curtain, places it
 * at that same depth and registers its transform for XY parallax. DestroyObj removes it again.
 * OnObjectSpawned advances _generateObjType with Next, which decides whether the following curtain
 * is mirrored.
 */
using Courage.Enums.Game.WorldDecorations;
using Courage.UI.Components;
using Courage.UI.Game.Factories;
using SyroLio.Core;
using SyroLio.Utils;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GeneratePuppetDecorations {
    public class GeneratePuppetCurtainsInFrontOfWallpapersCommand : GameGenerateDecorativeCSpriteObjectsCommand {
        /// <summary>
        /// Starts as Open, the zero value, so a curtain made before OnObjectSpawned first runs is
        /// mirrored.
        /// </summary>
        private EObjType _generateObjType;

        protected override void OnAwake(object[] args) {
            base.OnAwake(args);

            View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this, View.Depths2DContainer.Clocks.position.z - 0.5f);
        }

        protected override void OnReleaseResources() {
            base.OnReleaseResources();

            View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
        }

        protected override CSprite InstantiateNewObj() {
            CSprite decorationCSprite;

            switch (_generateObjType) {
                case EObjType.Open:
                    // Random.Range with ints excludes the upper bound, so each branch picks
                    // Curtain1 or Curtain2 with equal odds.
                    decorationCSprite = WorldAttributesFactory.Instance.CreateDecoration(Random.Range(0, 2) == 0 ? EWorldAttributeType.Curtain1 : EWorldAttributeType.Curtain2);

                    decorationCSprite.SpriteRenderer.flipX = true;
                    break;
                case EObjType.Close:
                    // Close and any other value create an unmirrored curtain; only Open sets
                    // flipX.
                    decorationCSprite = WorldAttributesFactory.Instance.CreateDecoration(Random.Range(0, 2) == 0 ? EWorldAttributeType.Curtain1 : EWorldAttributeType.Curtain2);
                    break;
                default:
                    decorationCSprite = WorldAttributesFactory.Instance.CreateDecoration(Random.Range(0, 2) == 0 ? EWorldAttributeType.Curtain1 : EWorldAttributeType.Curtain2);
                    break;
            }
            // Passing true keeps the world position the factory gave the sprite while it moves
            // under the decorations container.
            decorationCSprite.transform.SetParent(WorldAttributesFactory.Instance.GoDecorationsContainer.transform, true);
            decorationCSprite.transform.SetPosZ(View.Depths2DContainer.Clocks.position.z - 0.5f);

            View.ParallaxController.AddObjForXYParallaxing(decorationCSprite.transform);

            return decorationCSprite;
        }

        protected override void DestroyObj(CSprite obj) {
            base.DestroyObj(obj);

            View.ParallaxController.RemoveObjFromXYParallaxing(obj.transform);
        }

        protected override float NextObjXOffset => Random.Range(0.7f, 2.5f);
        protected override float TopPointOfSpawningRange => 0.4f;
        /// <summary>
        /// Top and bottom are both 0.4, so the base class gets a spawn band with no height.
        /// </summary>
        protected override float BotPointOfSpawningRange => 0.4f;
        protected override bool AllowToOverlayRectAreasByX => true;

        protected override void OnObjectSpawned(CSprite obj) {
            base.OnObjectSpawned(obj);

            _generateObjType = _generateObjType.Next();
        }

        public enum EObjType {
            Open = 0,
            Close = 1
        }
    }
}
