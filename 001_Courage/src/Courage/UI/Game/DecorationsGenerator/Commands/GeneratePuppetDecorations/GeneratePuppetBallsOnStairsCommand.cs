/*
 * Spawns PuppetBall1 or PuppetBall2 sprites on the stairs in a row moving along X, each with a
 * random rotation and mirroring, at a fixed Y bound and just past the Handrails depth. Unlike the
 * below-stairs variant, it neither changes scale nor uses the parallax controller. The ball type
 * is redrawn after each spawn for the next one.
 */
using Courage.Enums.Game.WorldDecorations;
using Courage.UI.Components;
using Courage.UI.Game.Factories;
using SyroLio.Core;
using SyroLio.Utils;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GeneratePuppetDecorations
{
    public class GeneratePuppetBallsOnStairsCommand : GameGenerateDecorativeCSpriteObjectsCommand
    {
        #region API

        public GeneratePuppetBallsOnStairsCommand() { }

        public enum EObjType
        {
            T1,
            T2
        }

        /// <summary>
        /// T1 by default, so the first ball is PuppetBall1.
        /// </summary>
        private EObjType _generateObjType;

        #region Overrides of GameGenerateObjectsOutOfRightBoundOfCameraCommand<CSprite>

        protected override CSprite InstantiateNewObj()
        {
            CSprite spawnedObj;
            if (_generateObjType == EObjType.T1)
            {
                spawnedObj = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.PuppetBall1);
            }
            else
            {
                spawnedObj = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.PuppetBall2);
            }

            spawnedObj.transform.Rotate(0f, 0f, UnityEngine.Random.Range(-90f, 90f));
            // Random.Range(0, 2) gives 0 or 1, so about half the balls are mirrored.
            spawnedObj.SpriteRenderer.flipX = UnityEngine.Random.Range(0, 2) == 0;
            // Sits 0.02 past the Handrails layer on z.
            MGTransformUtils.SetPosZ(spawnedObj.transform, View.Depths2DContainer.Handrails.position.z - 0.02f);
            return spawnedObj;
        }

        #endregion
        #region Overrides of GameGenerateObjectsOutOfRightBoundOfCameraCommand<CSprite>

        /// <summary>
        /// Small random gaps of 0.05 to 1 between successive balls.
        /// </summary>
        protected override float NextObjXOffset => UnityEngine.Random.Range(0.05f, 1f);

        #endregion

        #region Overrides of GameGenerateDecorativeCSpriteObjectsCommand

        protected override bool SpawnYPosByPercentagedDistance => false;

        #region Overrides of GameGenerateDecorativeObjectsCommand

        /// <summary>
        /// Top and bottom are both 0.170, so every ball uses the same Y bound.
        /// </summary>
        protected override float TopPointOfSpawningRange => 0.170f;

        protected override float BotPointOfSpawningRange => 0.170f;

        #endregion

        #region Overrides of GameGenerateDecorativeCSpriteObjectsCommand

        protected override void OnObjectSpawned(CSprite obj)
        {
            base.OnObjectSpawned(obj);
            // Picks the type used by the next InstantiateNewObj call.
            _generateObjType = EnumUtils.Random<EObjType>();
        }

        #endregion

        #endregion

        #endregion
    }
}
