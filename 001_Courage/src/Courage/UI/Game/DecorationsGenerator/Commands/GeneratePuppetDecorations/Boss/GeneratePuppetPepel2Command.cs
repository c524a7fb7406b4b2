/*
 * Spawns Pepel decoration sprites in a row moving along X, at a depth halfway between the
 * GrannyKusokA and GrannyKusokB layers, with Y bounded by the public offset field. The command is
 * registered for X parallax between OnAwake and OnReleaseResources. Each sprite is registered for
 * X and Y parallaxing when created and removed from it when destroyed.
 */
using Courage.Enums.Game.WorldDecorations;
using Courage.UI.Components;
using Courage.UI.Game.Commands;
using Courage.UI.Game.Factories;
using Courage.UI.IndependentCommands;
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GeneratePuppetDecorations.Boss
{
    public class GeneratePuppetPepel2Command : GameGenerateDecorativeCSpriteObjectsCommand
    {
        #region API

        public GeneratePuppetPepel2Command() { }

        /// <summary>
        /// Serves as both the top and the bottom spawning bound, fixing the Y bound; it is 0 until
        /// a caller assigns it.
        /// </summary>
        public float offset;

        #region Overrides of MGCommand

        protected override void OnAwake(object[] args)
        {
            base.OnAwake(args);

            // GetDepth(0.50f) here and in InstantiateNewObj keeps the command and its sprites at
            // one depth.
            View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this, GetDepth(0.50f));
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
        }

        #endregion

        #region Overrides of GameGenerateObjectsOutOfRightBoundOfCameraCommand<CSprite>

        protected override CSprite InstantiateNewObj()
        {
            CSprite spawnedObj = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.Pepel);

            MGTransformUtils.SetPosZ(spawnedObj.transform, GetDepth(0.50f));

            View.ParallaxController.AddObjForXYParallaxing(spawnedObj.transform);

            return spawnedObj;
        }

        protected override void DestroyObj(CSprite obj)
        {
            base.DestroyObj(obj);

            View.ParallaxController.RemoveObjFromXYParallaxing(obj.transform);
        }

        #endregion

        #region Overrides of GameGenerateDecorativeCSpriteObjectsCommand

        /// <summary>
        /// An X offset of 1.5 separates successive sprites, and their rect areas may overlap on X.
        /// </summary>
        protected override float NextObjXOffset => 1.5f;

        protected override bool SpawnYPosByPercentagedDistance => false;

        protected override float TopPointOfSpawningRange => offset;
        protected override float BotPointOfSpawningRange => offset;

        protected override bool AllowToOverlayRectAreasByX => true;

        protected override Vector3 GenerationMovingVector => Vector3.right;

        #endregion

        /// <summary>
        /// Linear interpolation from the GrannyKusokA z to the GrannyKusokB z: with those at 2 and
        /// 4, a percentage of 0.5 gives 3, 0 gives 2 and 1 gives 4.
        /// </summary>
        private float GetDepth(float percentage)
        {
            Vector3 minPos = View.Depths2DContainer.GrannyKusokA.position;
            return Mathf.Lerp(minPos.z, View.Depths2DContainer.GrannyKusokB.position.z, percentage);
        }

        #endregion
    }
}
