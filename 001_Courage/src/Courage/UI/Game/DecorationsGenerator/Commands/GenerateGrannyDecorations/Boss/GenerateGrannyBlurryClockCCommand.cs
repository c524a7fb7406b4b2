/*
 * Generates BlurryClockC decorations that move rightward, spread over the whole depth span from
 * GrannyKusokB to GrannyKusokC. The command registers with the parallax controller while it is
 * awake. Each clock it creates gets a random tilt, scale and depth, is tied to the girl's camera
 * mount through a position command, and is added to X parallax. On destruction the clock loses
 * both. The overrides give irregular X spacing and one fixed vertical placement value.
 */
using System;
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateGrannyDecorations.Boss
{
    public class GenerateGrannyBlurryClockCCommand : GameGenerateDecorativeCSpriteObjectsCommand
    {
        #region Constructor
        public GenerateGrannyBlurryClockCCommand() { }
		#endregion

        #region Override methods
        protected override void OnAwake(params object[] args)
        {
            base.OnAwake(args);

            // The command is registered at the midpoint between KusokB and KusokC. With anchors at
            // z 20 and 30, GetDepth(0.5f) gives 25.
            View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this, GetDepth(0.5f));
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
        }

        protected override Courage.UI.Components.CSprite InstantiateNewObj()
        {
            Courage.UI.Components.CSprite currObj = null;
            currObj = Singleton<Factories.WorldAttributesFactory>.Instance.CreateDecoration(Enums.Game.WorldDecorations.EWorldAttributeType.BlurryClockC);

            // Each clock gets its own tilt within ±17 degrees and a scale factor between 0.85 and
            // 1.15.
            currObj.transform.Rotate(0, 0, UnityEngine.Random.Range(-17f, 17f));
            currObj.transform.localScale *= UnityEngine.Random.Range(0.85f, 1.15f);
            // Unlike ClockB, the full 0..1 percentage is used, so a clock can land anywhere from
            // KusokB depth to KusokC depth.
            currObj.transform.SetPosZ(GetDepth(UnityEngine.Random.Range(0f, 1f)));

            // Attaches the position command to the clock itself, with the camera mount as its
            // reference. DestroyObj terminates this same component.
            SyroLio.Core.MonoCommand.ExecuteOn<IndependentCommands.ChangeTargetPositionRelativelyToReferenceCommand>(currObj.gameObject,
                                                                                                           new IndependentCommands.ChangeTargetPositionRelativelyToReferenceCommand.ParamsClass(currObj.gameObject,
                                                                                                                                                                                      Controller.Girl.View.CameraMount.gameObject,
                                                                                                                                                                                      false, true, true));
            View.ParallaxController.AddObjForXParallaxing(currObj.transform);
            return currObj;
        }

        protected override void DestroyObj(Courage.UI.Components.CSprite obj)
        {
            // Clean-up mirrors InstantiateNewObj: the attached command is terminated and the
            // transform leaves the X parallax list.
            base.DestroyObj(obj);

            obj.GetComponent<IndependentCommands.ChangeTargetPositionRelativelyToReferenceCommand>().Terminate(true);
            View.ParallaxController.RemoveObjFromXParallaxing(obj.transform);
        }
        #endregion

        #region Properties
        protected override float NextObjXOffset
        {
            get
            {
                // Gives a fresh random gap of 0.4 to 1.5 for each clock.
                return UnityEngine.Random.Range(0.4f, 1.5f);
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
                return 1.1f;
            }
        }

        protected override float BotPointOfSpawningRange
        {
            get
            {
                // Matches the top value of 1.1, so the vertical range collapses to a single value.
                return 1.1f;
            }
        }

        protected override bool AllowToOverlayRectAreasByX
        {
            get
            {
                // Overlapping rect areas along X are permitted.
                return true;
            }
        }

        protected override Vector3 GenerationMovingVector
        {
            get
            {
                return Vector3.right;
            }
        }
        #endregion

        #region Private method
        /// <summary>
        /// Interpolates z from KusokB toward KusokC. Percentages outside 0..1 are clamped by
        /// Mathf.Lerp.
        /// </summary>
        private float GetDepth(float percentage)
        {
            Vector3 start = View.Depths2DContainer.GrannyKusokB.position;
            return Mathf.Lerp(start.z, View.Depths2DContainer.GrannyKusokC.position.z, percentage);
        }
        #endregion
    }
}
