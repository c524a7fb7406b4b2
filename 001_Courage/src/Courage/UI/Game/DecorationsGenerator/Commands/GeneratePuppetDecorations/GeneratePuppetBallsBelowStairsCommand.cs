/*
 * Spawns PuppetBall1 or PuppetBall2 sprites below the stairs in a row moving along X, each
 * randomly rotated, mirrored, enlarged and placed at a random depth between the two
 * HospitalDropCountersEdge layers. The command is registered for X parallax at the midpoint of
 * those layers, and each ball is registered for X and Y parallaxing and removed from it on
 * destruction. The ball type for the next spawn is redrawn after each spawn in OnObjectSpawned, so
 * InstantiateNewObj reads a type chosen one step earlier.
 */
using Courage.Enums.Game.WorldDecorations;
using Courage.UI.Components;
using Courage.UI.Game.Commands;
using Courage.UI.Game.Factories;
using Courage.UI.IndependentCommands;
using SyroLio.Core;
using SyroLio.Utils;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GeneratePuppetDecorations
{
    public class GeneratePuppetBallsBelowStairsCommand : GameGenerateDecorativeCSpriteObjectsCommand
    {
        #region Overrides of MGCommand

        protected override void OnAwake(object[] args)
        {
            base.OnAwake(args);

            // Registers at the middle of the two edge depths: edges at 1 and 3 give 2.
            View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this, Mathf.Lerp(View.Depths2DContainer.HospitalNearestDropCountersEdge.position.z, View.Depths2DContainer.HospitalFarestDropCountersEdge.position.z, 0.5f));
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
        }

        #endregion

        #region API

        public GeneratePuppetBallsBelowStairsCommand() { }

        public enum EObjType
        {
            T1,
            T2
        }

        /// <summary>
        /// Starts at T1 by default, so the first ball is PuppetBall1 and later ones follow the
        /// value drawn in OnObjectSpawned.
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

            // Rotates around z by -90 to 90 degrees.
            spawnedObj.transform.Rotate(0f, 0f, UnityEngine.Random.Range(-90f, 90f));
            // The int overload of Random.Range excludes its upper bound, so this draws 0 or 1 and
            // flips about half the balls.
            spawnedObj.SpriteRenderer.flipX = UnityEngine.Random.Range(0, 2) == 0;
            // Multiplies the factory's scale by 1.5 to 2.5.
            spawnedObj.transform.localScale *= UnityEngine.Random.Range(1.5f, 2.5f);
            // Each ball gets its own depth anywhere between the two edges, unlike the command,
            // which sits at their midpoint.
            MGTransformUtils.SetPosZ(spawnedObj.transform, UnityEngine.Random.Range(View.Depths2DContainer.HospitalNearestDropCountersEdge.position.z, View.Depths2DContainer.HospitalFarestDropCountersEdge.position.z));

            View.ParallaxController.AddObjForXYParallaxing(spawnedObj.transform);

            return spawnedObj;
        }

        protected override void DestroyObj(CSprite obj)
        {
            base.DestroyObj(obj);

            View.ParallaxController.RemoveObjFromXYParallaxing(obj.transform);
        }

        #endregion
        #region Overrides of GameGenerateObjectsOutOfRightBoundOfCameraCommand<CSprite>

        /// <summary>
        /// Redrawn on each read, giving gaps of 1.5 to 4 along X.
        /// </summary>
        protected override float NextObjXOffset => UnityEngine.Random.Range(1.5f, 4f);

        #endregion

        #region Overrides of GameGenerateDecorativeObjectsCommand

        /// <summary>
        /// Spawning Y is bounded by -0.20 at the top and -0.30 at the bottom.
        /// </summary>
        protected override float TopPointOfSpawningRange => -0.20f;

        protected override float BotPointOfSpawningRange => -0.30f;

        #endregion

        #region Overrides of GameGenerateDecorativeCSpriteObjectsCommand

        protected override void OnObjectSpawned(CSprite obj)
        {
            base.OnObjectSpawned(obj);
            // Chooses the type for the next ball, so this runs after the current ball already
            // exists.
            _generateObjType = EnumUtils.Random<EObjType>();
        }

        #endregion

        #endregion
    }
}
