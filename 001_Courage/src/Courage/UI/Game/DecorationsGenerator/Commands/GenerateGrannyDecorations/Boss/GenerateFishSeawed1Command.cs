/*
 * Spawns Seaweed1 sprites moving to the right, each one scaled up at random, mirrored half the
 * time and placed at the Wallpapers layer's z plus 0.1. Each sprite is tied to the girl's camera
 * mount by a ChangeTargetPositionRelativelyToReferenceCommand and added to X parallax, and
 * DestroyObj undoes both after the factory takes the sprite back. OnAwake and OnReleaseResources
 * add and remove the command itself with the parallax controller.
 */
using Courage.Enums.Game.WorldDecorations;
using Courage.UI.Game.Factories;
using Courage.UI.IndependentCommands;
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateGrannyDecorations.Boss
{
    using Components = Courage.UI.Components;
    public class GenerateFishSeawed1Command : GameGenerateDecorativeCSpriteObjectsCommand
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
					EWorldAttributeType.Seaweed1);
					
            // A scale factor of 1 to 2.5 is the widest size spread among these boss decorations.
            newObj.transform.localScale *= Random.Range(1f, 2.5f);
			// Integer Random.Range excludes its upper bound, so this yields 0 or 1 and mirrors
			// about half of the sprites.
			newObj.SpriteRenderer.flipX = Random.Range(0, 2) == 0;
			
			
			// The random percentage changes nothing here, because GetDepth returns one value for
			// any input.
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
            
			obj.GetComponent<ChangeTargetPositionRelativelyToReferenceCommand>().Terminate(true);
			
			View.ParallaxController.RemoveObjFromXParallaxing(obj.transform);
        }

        protected override float NextObjXOffset
        {
            // A gap of 1.3 to 2.3 between neighbours spaces this seaweed more widely than the
            // cogwheels.
            get { return Random.Range(1.3f, 2.3f); }
        }
        protected override bool SpawnYPosByPercentagedDistance
        {
            get { return false; }
        }
        protected override float TopPointOfSpawningRange
        {
            // Spawn Y lies between -0.3 and -0.1.
            get { return -0.1f; }
        }
        protected override float BotPointOfSpawningRange
        {
            get { return -0.3f; }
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
        /// Both ends of the lerp are the Wallpapers z plus 0.1, so every percentage returns that
        /// same depth.
        /// </summary>
        private float GetDepth(float percentage)
        {
            var firstPoint = View.Depths2DContainer.Wallpapers.position;
            return Mathf.Lerp(firstPoint.z + 0.1f, View.Depths2DContainer.Wallpapers.position.z + 0.1f, percentage);
        }
		
    }
}
