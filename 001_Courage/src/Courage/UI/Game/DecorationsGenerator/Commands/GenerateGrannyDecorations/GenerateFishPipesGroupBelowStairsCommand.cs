/*
 * Spawns groups of pipes in four variants to the right of the camera below the stairs. A variant
 * is chosen at random after each spawn, and InstantiateNewObj reads it on the next spawn. Each
 * group is scaled slightly, set to the ClocksOnStairs depth, given rats and added to XY parallax.
 * DestroyObj removes the group from parallax and destroys its GameObject. The command does not
 * register itself with the parallax controller.
 */
using System;
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateGrannyDecorations
{
    public class GenerateFishPipesGroupBelowStairsCommand : Courage.UI.Game.Commands.GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<GenerateFishDecorations.Components.PipesGroupController>
    {
        /// <summary>
        /// Four variants, mapped to StairsPipesGroup1 through StairsPipesGroup4.
        /// </summary>
        public enum EObjType
        {
            T1,
            T2,
            T3,
            T4,
        }

        #region Abstract methods
        protected override GenerateFishDecorations.Components.PipesGroupController InstantiateNewObj()
        {
            GenerateFishDecorations.Components.PipesGroupController currObj;
            // The field starts at T1, so the first group is StairsPipesGroup1. The final else
            // branch covers T4.
            if(_generateObjType == EObjType.T1)
            {
                currObj = Singleton<Factories.WorldAttributesFactory>.Instance.CreateHospitalPipesGroupDecoration(Enums.Game.WorldDecorations.EWorldAttributeType.StairsPipesGroup1);
            }
            else if(_generateObjType == EObjType.T2)
            {
                currObj = Singleton<Factories.WorldAttributesFactory>.Instance.CreateHospitalPipesGroupDecoration(Enums.Game.WorldDecorations.EWorldAttributeType.StairsPipesGroup2);
            }
            else if(_generateObjType == EObjType.T3)
            {
                currObj = Singleton<Factories.WorldAttributesFactory>.Instance.CreateHospitalPipesGroupDecoration(Enums.Game.WorldDecorations.EWorldAttributeType.StairsPipesGroup3);
            }
            else
            {
                currObj = Singleton<Factories.WorldAttributesFactory>.Instance.CreateHospitalPipesGroupDecoration(Enums.Game.WorldDecorations.EWorldAttributeType.StairsPipesGroup4);
            }

            // Only scale is randomized, by 0.9 to 1.1, with no rotation.
            currObj.transform.localScale *= UnityEngine.Random.Range(0.9f, 1.1f);
            // Every group shares the ClocksOnStairs depth.
            currObj.transform.SetPosZ(View.Depths2DContainer.ClocksOnStairs.position.z);

            currObj.CreateRats();
            // Registered for XY parallax and unregistered in DestroyObj.
            View.ParallaxController.AddObjForXYParallaxing(currObj.transform);
            return currObj;
        }

        protected override void DestroyObj(GenerateFishDecorations.Components.PipesGroupController obj)
        {
            // Removes the group from XY parallax before destroying the GameObject. The base
            // DestroyObj is not called.
            View.ParallaxController.RemoveObjFromXYParallaxing(obj.transform);

            UnityEngine.Object.Destroy(obj.gameObject);
        }
        #endregion

        #region Properties
        protected override float NextObjXOffset
        {
            get
            {
                // Tight spacing, a new gap of 0.3 to 0.6 for each group.
                return UnityEngine.Random.Range(0.3f, 0.6f);
            }
        }

        protected override bool SpawnYPosByPercentagedDistance
        {
            get
            {
                return false;
            }
        }

        protected override float TopPointOfSpawningRange
        {
            get
            {
                return -0.38f;
            }
        }

        protected override float BotPointOfSpawningRange
        {
            get
            {
                // The vertical band runs from -0.5 up to -0.38.
                return -0.5f;
            }
        }

        #endregion

        #region Protected methods
        protected override void OnObjectSpawned(GenerateFishDecorations.Components.PipesGroupController obj)
        {
            base.OnObjectSpawned(obj);

            // Picks the variant for the next group.
            _generateObjType = SyroLio.Utils.EnumUtils.Random<EObjType>();
        }
        #endregion

        #region Data
        /// <summary>
        /// The variant read by the next InstantiateNewObj call.
        /// </summary>
        private EObjType _generateObjType;
        #endregion
    }
}
