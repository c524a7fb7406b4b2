/*
 * Spawns StairsDecals sprites along the stairs at a z 0.001 less than the Stairs z. The command
 * itself is registered for X parallax at the Stairs z. Each decal is registered for XY parallax
 * when it is created and removed in DestroyObj.
 */
using Courage.Enums.Game.WorldDecorations;
using Courage.UI.Components;
using Courage.UI.Game.Factories;
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GeneratePuppetDecorations {
    public class GeneratePuppetStairsDecalsOnStairsCommand : GameGenerateDecorativeCSpriteObjectsCommand {
        protected override void OnAwake(object[] args) {
            base.OnAwake(args);

            View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this, View.Depths2DContainer.Stairs.position.z);
        }

        protected override void OnReleaseResources() {
            base.OnReleaseResources();

            View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
        }

        protected override CSprite InstantiateNewObj() {
            CSprite decorationCSprite = null;


            decorationCSprite = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.StairsDecals);
            decorationCSprite.transform.SetPosZ(View.Depths2DContainer.Stairs.position.z - 0.001f);

            View.ParallaxController.AddObjForXYParallaxing(decorationCSprite.transform);

            return decorationCSprite;
        }

        protected override void DestroyObj(CSprite obj) {
            base.DestroyObj(obj);

            View.ParallaxController.RemoveObjFromXYParallaxing(obj.transform);
        }

        /// <summary>
        /// Random.Range(0, 7) yields 0..6. Six times in seven the decals follow with no gap, and
        /// once in seven a gap of 0.1 to 0.4 is added.
        /// </summary>
        protected override float NextObjXOffset => Random.Range(0, 7) != 0 ? 0 : Random.Range(0.1f, 0.4f);
        /// <summary>
        /// Y placement doesn't use percentages, and both bounds are -0.04, so the band has no
        /// height.
        /// </summary>
        protected override bool SpawnYPosByPercentagedDistance => false;
        protected override float TopPointOfSpawningRange => -0.04f;
        protected override float BotPointOfSpawningRange => -0.04f;
    }
}
