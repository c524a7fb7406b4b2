/*
 * Spawns FishKusokA sprites at the fixed GrannyKusokA depth and at one Y of -0.25, with no extra
 * gap between them. Each sprite is tied to the girl's camera mount and added to X parallax. When
 * FinishCommandOnAllObjsDestroyed is called, a 25-second timer later fades out the rightmost live
 * piece if the command is still running.
 */
using Courage.Enums.Game.WorldDecorations;
using Courage.UI.Game.Factories;
using Courage.UI.IndependentCommands;
using DG.Tweening;
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateHospitalDecorations.Boss
{
    using Components = Courage.UI.Components;
    public class GenerateFishKusokACommand : GameGenerateDecorativeCSpriteObjectsCommand
    {
		
        protected override void OnAwake(params object[] args)
        {
            base.OnAwake(args);
			
			View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(
					this, 
					View.Depths2DContainer.GrannyKusokA.position.z);
			
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
			View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
        }

        protected override Components.CSprite InstantiateNewObj()
        {
            Components.CSprite newObj = WorldAttributesFactory.Instance.CreateDecoration(
                EWorldAttributeType.FishKusokA);
			
			
			// Uses the same z as the command's parallax registration in OnAwake, so all pieces
			// share one depth.
			MGTransformUtils.SetPosZ(newObj.transform, View.Depths2DContainer.GrannyKusokA.position.z);
			
    		MonoCommand.ExecuteOn<ChangeTargetPositionRelativelyToReferenceCommand>(
                    newObj.gameObject,
                    new ChangeTargetPositionRelativelyToReferenceCommand.ParamsClass(
                        newObj.gameObject, 
                        Controller.Girl.View.CameraMount.gameObject, 
                        false, 
                        true, 
                        true));
						
			View.ParallaxController.AddObjForXParallaxing(newObj.transform);
				
												
            return newObj;
        }

        protected override void DestroyObj(Components.CSprite obj)
        {
            base.DestroyObj(obj);
            
			obj.GetComponent<ChangeTargetPositionRelativelyToReferenceCommand>().Terminate(true);
			
			View.ParallaxController.RemoveObjFromXParallaxing(obj.transform);
        }

		/// <summary>
		/// Runs the base finish logic first and then schedules the fade.
		/// </summary>
		public override void FinishCommandOnAllObjsDestroyed()
		{
			base.FinishCommandOnAllObjsDestroyed();
			
			// The false argument makes the DOTween delay follow Unity's time scale, so slowing or
			// pausing time also stretches the 25 seconds.
			DOVirtual.DelayedCall(25f, 			
					() => 
					{
						// By the time the timer fires, the command may have stopped or have no
						// objects left, hence both checks. Only the rightmost object fades, to
						// alpha 0 over 0.4 seconds.
						if (IsRunning && MostRightActiveObj != null)
           					MostRightActiveObj.SpriteRenderer.DOFade(0f, 0.4f);
					}, false);	
		}
        /// <summary>
        /// A zero offset adds no extra spacing between pieces.
        /// </summary>
        protected override float NextObjXOffset
        {
            get { return 0; }
        }

        protected override bool SpawnYPosByPercentagedDistance
        {
            get { return false; }
        }
		 
        /// <summary>
        /// Top and bottom are equal, so every piece spawns at Y -0.25.
        /// </summary>
        protected override float TopPointOfSpawningRange
        {
            get { return -0.25f; }
        }
        protected override float BotPointOfSpawningRange
        {
            get { return -0.25f; }
        }
		
        protected override Vector3 GenerationMovingVector
        {
            get
            {
                return Vector3.right;
            }
        }
    }
}
