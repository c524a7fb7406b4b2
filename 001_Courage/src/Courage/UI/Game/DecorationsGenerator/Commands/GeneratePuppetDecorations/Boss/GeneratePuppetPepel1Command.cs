/*
 * Spawns Pepel decoration sprites in a row moving along X, at the Bosses depth plus 0.001, with Y
 * bounded by the public offset field. The command is registered for X parallax between OnAwake and
 * OnReleaseResources. Each sprite is registered for both X and Y parallaxing on creation and
 * removed from it in DestroyObj.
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
    public class GeneratePuppetPepel1Command : GameGenerateDecorativeCSpriteObjectsCommand
    {
        #region API

        public GeneratePuppetPepel1Command() { }

        /// <summary>
        /// Used as both the top and the bottom spawning bound, so it fixes the Y bound of every
        /// sprite; it stays 0 unless a caller sets it.
        /// </summary>
        public float offset;

        #region Overrides of MGCommand

        protected override void OnAwake(object[] args)
        {
            base.OnAwake(args);

            View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this, GetDepth(0.310f));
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

            MGTransformUtils.SetPosZ(spawnedObj.transform, GetDepth(0.310f));

            // Unlike the command registration, which is X only, each sprite is parallaxed on X and
            // Y.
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
        /// Successive sprites are separated by an X offset of 1.5, and AllowToOverlayRectAreasByX
        /// lets their rect areas overlap on X.
        /// </summary>
        protected override float NextObjXOffset => 1.5f;

        protected override bool SpawnYPosByPercentagedDistance => false;

        #region Overrides of GameGenerateDecorativeCSpriteObjectsCommand

        /// <summary>
        /// Reads the field on every access, so a change to offset affects sprites spawned
        /// afterwards.
        /// </summary>
        protected override float TopPointOfSpawningRange => offset;

        protected override float BotPointOfSpawningRange => offset;

        protected override bool AllowToOverlayRectAreasByX => true;

        protected override Vector3 GenerationMovingVector => Vector3.right;

        #endregion

        #endregion

        /// <summary>
        /// Both ends of the Lerp are the Bosses z plus 0.001, so the percentage does not change the
        /// result: GetDepth(0.310f) returns Bosses.z + 0.001.
        /// </summary>
        private float GetDepth(float percentage)
        {
            Vector3 minPos = View.Depths2DContainer.Bosses.position;
            return Mathf.Lerp(minPos.z + 0.001f, View.Depths2DContainer.Bosses.position.z + 0.001f, percentage);
        }

        #endregion
    }
}
