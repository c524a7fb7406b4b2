/*
 * Produces BlurryShkaf decorations moving to the right, at depths in the back half of the span
 * between GrannyKusokA and GrannyKusokB. While awake, the command stays registered for X parallax
 * at 60% of that span. Each created object is randomly rotated and scaled, then given a depth. It
 * gets a position command referencing the girl's camera mount and is added to X parallax;
 * DestroyObj removes both. The property overrides set the spacing and a single vertical placement
 * value.
 */
using System;
using Courage.UI.Game.Commands;
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateGrannyDecorations.Boss
{
	public class GenerateGrannyBlurryShkafCommand : GameGenerateDecorativeCSpriteObjectsCommand
	{
        #region Constructor
        public GenerateGrannyBlurryShkafCommand() { }
		#endregion
        
        #region Override methods
        protected override void OnAwake(params object[] args)
        {
            base.OnAwake(args);

            // Registered depth is 60% from KusokA to KusokB. With anchors at z 10 and 20, this is
            // 16.
            View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this, GetDepth(0.6f));
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
        }

        protected override Courage.UI.Components.CSprite InstantiateNewObj()
        {
            Courage.UI.Components.CSprite currObj = null;
            currObj = Singleton<Factories.WorldAttributesFactory>.Instance.CreateDecoration(Enums.Game.WorldDecorations.EWorldAttributeType.BlurryShkaf);

            // Per-object randomness: rotation within ±17 degrees around Z and a scale multiplier
            // of 0.85 to 1.15.
            currObj.transform.Rotate(0, 0, UnityEngine.Random.Range(-17f, 17f));
            currObj.transform.localScale *= UnityEngine.Random.Range(0.85f, 1.15f);
            // A percentage from 0.5 to 1 puts each object between the midpoint and KusokB. This is
            // the opposite half from the ClockB generator, which uses the same two anchors.
            currObj.transform.SetPosZ(GetDepth(UnityEngine.Random.Range(0.5f, 1f)));

            // The position command is executed on the object's own GameObject, so DestroyObj can
            // find and terminate it there.
            SyroLio.Core.MonoCommand.ExecuteOn<IndependentCommands.ChangeTargetPositionRelativelyToReferenceCommand>(currObj.gameObject,
                                                                                                           new IndependentCommands.ChangeTargetPositionRelativelyToReferenceCommand.ParamsClass(currObj.gameObject,
                                                                                                                                                                                      Controller.Girl.View.CameraMount.gameObject,
                                                                                                                                                                                      false, true, true));
            View.ParallaxController.AddObjForXParallaxing(currObj.transform);
            return currObj;
        }

        protected override void DestroyObj(Courage.UI.Components.CSprite obj)
        {
            // Removes what InstantiateNewObj set up: the position command is terminated and the
            // transform is dropped from X parallax.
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
                // Spacing is redrawn for every object, in the range 0.4 to 1.5.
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
                return 0.13f;
            }
        }

        protected override float BotPointOfSpawningRange
        {
            get
            {
                // Equal to the top point, so both bounds name one vertical value.
                return 0.13f;
            }
        }

        protected override bool AllowToOverlayRectAreasByX
        {
            get
            {
                // Rect areas of neighbouring objects may overlap on X.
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
        /// Returns a z between KusokA (percentage 0) and KusokB (percentage 1), with the percentage
        /// clamped by Mathf.Lerp.
        /// </summary>
        private float GetDepth(float percentage)
        {
            Vector3 start = View.Depths2DContainer.GrannyKusokA.position;
            return Mathf.Lerp(start.z, View.Depths2DContainer.GrannyKusokB.position.z, percentage);
        }
		#endregion
    }
}
