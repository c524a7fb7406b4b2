/*
 * Spawns corner pipe decorations in two variants, chosen at random, to the right of the camera
 * below the stairs. The choice for the next pipe is made in OnObjectSpawned and read by
 * InstantiateNewObj on the following spawn. Each pipe is rotated, scaled and placed at a random
 * depth between the two hospital drop-counter edge anchors. It gets rats and is added to XY
 * parallax. The command itself is registered for X parallax at the middle of that depth span while
 * awake.
 */
using System;
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateGrannyDecorations
{
    public class GenerateFishCornerPipeUpwardBelowStairsCommand : Courage.UI.Game.Commands.GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<GenerateFishDecorations.Components.CornerPipeController>
    {
        /// <summary>
        /// Pipe variants; T1 maps to factory index 1 and T2 to index 2.
        /// </summary>
        public enum EObjType
        {
            T1,
            T2,
        }

        protected override void OnAwake(object[] args)
        {
            base.OnAwake(args);

            // Registered halfway between the nearest and farthest drop-counter edges. With edges
            // at z 4 and 8, the depth is 6.
            View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this, Mathf.Lerp(View.Depths2DContainer.HospitalNearestDropCountersEdge.position.z,
                                                                                              View.Depths2DContainer.HospitalFarestDropCountersEdge.position.z,
                                                                                              0.5f));
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
        }

        #region Abstract methods

        protected override GenerateFishDecorations.Components.CornerPipeController InstantiateNewObj()
        {
            GenerateFishDecorations.Components.CornerPipeController currObj;
            // _generateObjType starts at T1 (enum value 0), so the first pipe is variant 1. The
            // default label shares the T2 branch, so any other value also gives variant 2.
            switch (_generateObjType)
            {
                case EObjType.T1:
                    currObj = Singleton<Factories.WorldAttributesFactory>.Instance.CreateHospitalCornerPipeDecoration(1);
                    break;
                case EObjType.T2:
                default:
                    currObj = Singleton<Factories.WorldAttributesFactory>.Instance.CreateHospitalCornerPipeDecoration(2);
                    break;
            }

            // Rotation within ±20 degrees and scale from 0.85 to 1.25, a wider spread than the
            // boss decorations.
            currObj.transform.Rotate(0, 0, UnityEngine.Random.Range(-20f, 20f));
            currObj.transform.localScale *= UnityEngine.Random.Range(0.85f, 1.25f);
            // Depth is anywhere between the two edge anchors. Random.Range accepts the bounds in
            // either order.
            currObj.transform.SetPosZ(UnityEngine.Random.Range(View.Depths2DContainer.HospitalNearestDropCountersEdge.position.z, View.Depths2DContainer.HospitalFarestDropCountersEdge.position.z));

            currObj.CreateRats();
            // Uses XY parallax, unlike the boss decorations, which use X only.
            View.ParallaxController.AddObjForXYParallaxing(currObj.transform);
            return currObj;
        }

        protected override void DestroyObj(GenerateFishDecorations.Components.CornerPipeController obj)
        {
            // Removes the transform from parallax before the GameObject is destroyed. The base
            // DestroyObj is not called here.
            View.ParallaxController.RemoveObjFromXYParallaxing(obj.transform);

            UnityEngine.Object.Destroy(obj.gameObject);
        }

        #endregion

        #region Properties

        protected override float NextObjXOffset
        {
            get
            {
                // Each gap is drawn from 0.7 to 3.
                return UnityEngine.Random.Range(0.7f, 3f);
            }
        }

        protected override float TopPointOfSpawningRange
        {
            get
            {
                return -0.18f;
            }
        }

        protected override float BotPointOfSpawningRange
        {
            get
            {
                // Together with the top point of -0.18, this gives a narrow vertical band 0.02
                // wide.
                return -0.2f;
            }
        }

        #endregion

        #region Protected methods

        protected override void OnObjectSpawned(GenerateFishDecorations.Components.CornerPipeController obj)
        {
            base.OnObjectSpawned(obj);

            // Chooses the variant for the next InstantiateNewObj call, not for the pipe that just
            // spawned.
            _generateObjType = SyroLio.Utils.EnumUtils.Random<EObjType>();
        }

        #endregion

        #region Data

        /// <summary>
        /// The variant used by the next spawn. It is written only in OnObjectSpawned.
        /// </summary>
        private EObjType _generateObjType;

        #endregion
    }
}
