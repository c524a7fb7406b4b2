/*
 * Spawns BossSkull2 sprites moving to the right, each with a random scale, a random mirror flip
 * and a random depth between the GrannyKusokA and GrannyKusokB layers. Each skull follows the
 * girl's camera mount through a ChangeTargetPositionRelativelyToReferenceCommand and joins X
 * parallax. DestroyObj ends that command and leaves parallax after the factory takes the sprite
 * back. OnAwake and OnReleaseResources add and remove the command itself with the parallax
 * controller at the midpoint depth.
 */
using Courage.Enums.Game.WorldDecorations;
using Courage.UI.Game.Factories;
using Courage.UI.IndependentCommands;
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateGrannyDecorations.Boss
{
    using Components = Courage.UI.Components;
    public class GenerateFishSkull2Command : GameGenerateDecorativeCSpriteObjectsCommand
    {

        protected override void OnAwake(params object[] args)
        {
            base.OnAwake(args);
			
			View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this, GetDepth(0.5f));
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

			View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
        }

        protected override Components.CSprite InstantiateNewObj()
        {
            Components.CSprite newObj = null;
			
			
            newObj = WorldAttributesFactory.Instance.CreateDecoration(
					EWorldAttributeType.BossSkull2);

			// Multiplies the prefab scale by a factor from 0.8 to 1.2.
			newObj.transform.localScale *= Random.Range(0.8f, 1.2f);
			// Integer Random.Range excludes 2, so this mirrors roughly every other skull.
			newObj.SpriteRenderer.flipX = Random.Range(0, 2) == 0;
			
			
			// For example, a roll of 0.5 gives the midpoint depth, the same depth at which the
			// command was registered.
			MGTransformUtils.SetPosZ(newObj.transform, GetDepth(Random.Range(0f, 1f)));
			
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
            
			// Stops the follow command so it no longer drives the sprite once the factory has it
			// back.
			obj.GetComponent<ChangeTargetPositionRelativelyToReferenceCommand>().Terminate(true);
				
			View.ParallaxController.RemoveObjFromXParallaxing(obj.transform);
        }

        protected override float NextObjXOffset
        {
            // Random gap of 0.5 to 2 between neighbours.
            get { return Random.Range(0.5f, 2f); }
        }
        protected override bool SpawnYPosByPercentagedDistance
        {
            get { return false; }
        }
        protected override float TopPointOfSpawningRange
        {
            // The Y range of 0.7 to 1 places these skulls above the BossSkull1 range of 0.2 to
            // 0.5.
            get { return 1f; }
        }
        protected override float BotPointOfSpawningRange
        {
            get { return 0.7f; }
        }
		
        protected override bool AllowToOverlayRectAreasByX
        {
            get
            {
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
        /// <summary>
        /// Lerp clamps percentage to 0..1, so 0 gives GrannyKusokA's z and 1 gives GrannyKusokB's
        /// z.
        /// </summary>
        private float GetDepth(float percentage)
        {
            var firstPoint = View.Depths2DContainer.GrannyKusokA.position;
            return Mathf.Lerp(firstPoint.z, View.Depths2DContainer.GrannyKusokB.position.z, percentage);
        }
    }
}
