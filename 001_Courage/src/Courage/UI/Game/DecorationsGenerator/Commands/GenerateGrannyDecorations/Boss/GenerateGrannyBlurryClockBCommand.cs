/*
 * Spawns BlurryClockB decorations in the granny boss scene, moving to the right. Each clock is
 * tilted, resized and placed at a random depth in the front half of the span between the
 * GrannyKusokA and GrannyKusokB depth anchors. OnAwake registers the command with the parallax
 * controller, and OnReleaseResources removes it. InstantiateNewObj registers each new clock for X
 * parallax and attaches a position command that follows the girl's camera mount; DestroyObj undoes
 * both. The property overrides supply spacing and vertical placement to the base generator.
 */
using System;
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateGrannyDecorations.Boss
{
    public class GenerateGrannyBlurryClockBCommand : GameGenerateDecorativeCSpriteObjectsCommand
    {
        #region Constructor
        public GenerateGrannyBlurryClockBCommand() { }
		#endregion

        #region Override methods
        protected override void OnAwake(params object[] args)
        {
            base.OnAwake(args);

            // The command's own parallax depth is 10% of the way from KusokA to KusokB. With
            // anchors at z 10 and 20, GetDepth(0.1f) gives 11.
            View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this, GetDepth(0.1f));
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
        }

        protected override Courage.UI.Components.CSprite InstantiateNewObj()
        {
            Courage.UI.Components.CSprite currObj = null;
            currObj = Singleton<Factories.WorldAttributesFactory>.Instance.CreateDecoration(Enums.Game.WorldDecorations.EWorldAttributeType.BlurryClockB);

            // Tilt of up to 17 degrees either way and a size factor from 0.85 to 1.15, drawn again
            // for every clock.
            currObj.transform.Rotate(0, 0, UnityEngine.Random.Range(-17f, 17f));
            currObj.transform.localScale *= UnityEngine.Random.Range(0.85f, 1.15f);
            // A percentage from 0 to 0.5 keeps each clock between KusokA and the midpoint toward
            // KusokB, so clocks spread around the command's registered 0.1 depth.
            currObj.transform.SetPosZ(GetDepth(UnityEngine.Random.Range(0f, 0.5f)));

            // The command is added to the clock's own GameObject, which is why DestroyObj can
            // fetch it with GetComponent to terminate it.
            SyroLio.Core.MonoCommand.ExecuteOn<IndependentCommands.ChangeTargetPositionRelativelyToReferenceCommand>(currObj.gameObject,
                                                                                                           new IndependentCommands.ChangeTargetPositionRelativelyToReferenceCommand.ParamsClass(currObj.gameObject,
                                                                                                                                                                                      Controller.Girl.View.CameraMount.gameObject,
                                                                                                                                                                                      false, true, true));
            View.ParallaxController.AddObjForXParallaxing(currObj.transform);
            return currObj;
        }

        protected override void DestroyObj(Courage.UI.Components.CSprite obj)
        {
            // Reverses the two additions made in InstantiateNewObj: the position command and the X
            // parallax entry.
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
                // Read anew for each spawn, so the gaps between consecutive clocks vary from 0.4
                // to 1.5.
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
                return 0.33f;
            }
        }

        protected override float BotPointOfSpawningRange
        {
            get
            {
                // Same value as TopPointOfSpawningRange, so the range between the two points has
                // no width.
                return 0.33f;
            }
        }

        protected override bool AllowToOverlayRectAreasByX
        {
            get
            {
                // Clocks may overlap each other's rect areas along X.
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
        /// Mathf.Lerp clamps percentage to 0..1, so the result stays between the two anchors: 0
        /// yields KusokA z and 1 yields KusokB z.
        /// </summary>
        private float GetDepth(float percentage)
        {
            Vector3 start = View.Depths2DContainer.GrannyKusokA.position;
            return Mathf.Lerp(start.z, View.Depths2DContainer.GrannyKusokB.position.z, percentage);
        }
        #endregion
    }
}
