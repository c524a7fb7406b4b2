/*
 * Spawns Baloon1 or Baloon2 objects in a row moving along X, each with a random depth fraction
 * that controls both its scale and its z between the TvsOnStairs and Clocks layers. The fraction
 * and the type for the next balloon are drawn in OnObjectSpawned, and the fraction is also drawn
 * once in OnAwake so the first balloon has one. Each balloon is registered for X and Y parallaxing
 * and, in DestroyObj, removed from it and destroyed. The command itself is registered for X
 * parallax at the middle of the depth range. InstantiateNewBaloon and GetDepth are virtual, so
 * subclasses can change the prefab choice and the depth range.
 */
using Courage.Enums.Game.WorldDecorations;
using Courage.UI.Components;
using Courage.UI.Game.Commands;
using Courage.UI.Game.DecorationsGenerator.Commands.GeneratePuppetDecorations.Components;
using Courage.UI.Game.Factories;
using Courage.UI.IndependentCommands;
using SyroLio.Core;
using SyroLio.Utils;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GeneratePuppetDecorations
{
    public class GeneratePuppetBaloonsCommand : GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<BaloonController>
    {
        #region Overrides of MGCommand

        protected override void OnAwake(object[] args)
        {
            base.OnAwake(args);
            // Draws the first depth fraction before any balloon exists; otherwise the first
            // balloon would use 0.
            UpdateDepth();

            View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this, GetDepth(0.5f));
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
        }

        #endregion

        #region API

        public GeneratePuppetBaloonsCommand() { }

        public enum EObjType
        {
            T1,
            T2
        }

        /// <summary>
        /// Defaults to T1, so the first balloon comes from Baloon1.
        /// </summary>
        protected EObjType GenerateObjType;
        /// <summary>
        /// Fraction in [0, 1] used both as the lerp factor in GetDepth and in the scale formula.
        /// </summary>
        protected float Depth;

        #region Overrides of GameGenerateObjectsOutOfRightBoundOfCameraCommand<BaloonController>

        protected override BaloonController InstantiateNewObj()
        {
            BaloonController spawnedCSpriteBaloonController = InstantiateNewBaloon();
            // Moves the balloon under the decorations container while keeping its world position.
            spawnedCSpriteBaloonController.transform.SetParent(WorldAttributesFactory.Instance.GoDecorationsContainer.transform, worldPositionStays: true);
            // Scale factor is 1 + 2 × (1 − Depth): Depth 0 gives 3×, Depth 0.5 gives 2× and Depth
            // 1 gives 1×, so balloons nearer the TvsOnStairs end are larger.
            spawnedCSpriteBaloonController.transform.localScale *= 1f + 2f * (1f - Depth);
            MGTransformUtils.SetPosZ(spawnedCSpriteBaloonController.transform, GetDepth(Depth));
            // Set before the component's OnStart copies it into the animation behaviour; each
            // balloon swings at 0.3 to 0.7.
            spawnedCSpriteBaloonController.AmplitudePower = UnityEngine.Random.Range(0.3f, 0.7f);
            spawnedCSpriteBaloonController.AnimationSpeedOnStart = 1f;

            View.ParallaxController.AddObjForXYParallaxing(spawnedCSpriteBaloonController.transform);

            return spawnedCSpriteBaloonController;
        }

        /// <summary>
        /// Chooses the cached prefab by GenerateObjType and returns its BaloonController component.
        /// </summary>
        protected virtual BaloonController InstantiateNewBaloon()
        {
            BaloonController spawnedCSpriteBaloonController;
            if (GenerateObjType == EObjType.T1)
            {
                spawnedCSpriteBaloonController = WorldAttributesFactory.Instance.CreateDecorationFromCache(EWorldAttributeType.Baloon1).GetComponent<BaloonController>();
            }
            else
            {
                spawnedCSpriteBaloonController = WorldAttributesFactory.Instance.CreateDecorationFromCache(EWorldAttributeType.Baloon2).GetComponent<BaloonController>();
            }

            return spawnedCSpriteBaloonController;
        }

        /// <summary>
        /// Does not call base.DestroyObj; it removes the balloon from parallaxing and destroys its
        /// GameObject itself.
        /// </summary>
        protected override void DestroyObj(BaloonController obj)
        {
            View.ParallaxController.RemoveObjFromXYParallaxing(obj.transform);

            Object.Destroy(obj.gameObject);
        }

        #endregion

        /// <summary>
        /// Gaps of 0.3 to 0.9 along X, redrawn for each balloon.
        /// </summary>
        protected override float NextObjXOffset => UnityEngine.Random.Range(0.3f, 0.9f);

        #region Overrides of GameGenerateDecorativeObjectsCommand

        /// <summary>
        /// Spawning Y is bounded by 0.7 at the top and -0.3 at the bottom, a wider span than the
        /// other puppet generators.
        /// </summary>
        protected override float TopPointOfSpawningRange => 0.7f;

        protected override float BotPointOfSpawningRange => -0.3f;

        #endregion

        #region Overrides of GameGenerateDecorativeCSpriteObjectsCommand

        protected override bool AllowToOverlayRectAreasByX => true;

        #endregion

        #region Overrides of GameGenerateObjectsOutOfRightBoundOfCameraCommand<BaloonController>

        protected override void OnObjectSpawned(BaloonController obj)
        {
            base.OnObjectSpawned(obj);
            // Type and depth fraction are drawn here for the next balloon, after the current one
            // is placed.
            GenerateObjType = EnumUtils.Random<EObjType>();
            UpdateDepth();
        }

        #endregion

        private void UpdateDepth()
        {
            Depth = UnityEngine.Random.Range(0f, 1f);
        }

        protected virtual float GetDepth(float percentage)
        {
            Vector3 minPos = View.Depths2DContainer.TvsOnStairs.position;
            // Lerps from the TvsOnStairs z to just short of the Clocks z: with those at 0 and 10,
            // a fraction of 0.5 gives 4.9995.
            return Mathf.Lerp(minPos.z, View.Depths2DContainer.Clocks.position.z - 0.001f, percentage);
        }

        #endregion
    }
}
