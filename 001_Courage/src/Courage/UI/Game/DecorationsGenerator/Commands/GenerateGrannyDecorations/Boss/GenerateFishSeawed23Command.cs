/*
 * Spawns Seaweed2 and Seaweed3 sprites moving to the right, picking the sprite at random. Each
 * sprite gets a random scale, a random mirror flip and a random depth between the GrannyKusokB and
 * GrannyKusokC layers. Each object follows the girl's camera mount through a
 * ChangeTargetPositionRelativelyToReferenceCommand and is added to X parallax. DestroyObj reverses
 * both steps after the factory takes the sprite back. OnObjectSpawned picks the sprite type for
 * the next spawn.
 */
using Courage.Enums.Game.WorldDecorations;
using Courage.UI.Game.Factories;
using Courage.UI.IndependentCommands;
using SyroLio.Core;
using SyroLio.Utils;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateGrannyDecorations.Boss
{
    using Components = Courage.UI.Components;
    public class GenerateFishSeawed23Command : GameGenerateDecorativeCSpriteObjectsCommand
    {
        /// <summary>
        /// Holds the enum default, T1, until the first spawn, so the first object is always
        /// Seaweed2.
        /// </summary>
        private EObjType _generateObjType;
		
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
			
			
            // T1 gives Seaweed2 and T2 gives Seaweed3.
            if (_generateObjType == EObjType.T1)
                newObj = WorldAttributesFactory.Instance.CreateDecoration(
                    EWorldAttributeType.Seaweed2);
            else
                newObj = WorldAttributesFactory.Instance.CreateDecoration(
                    EWorldAttributeType.Seaweed3);
					
            newObj.transform.localScale *= Random.Range(0.8f, 1.2f);
			// Integer Random.Range(0, 2) returns 0 or 1, so about half the sprites are mirrored.
			newObj.SpriteRenderer.flipX = Random.Range(0, 2) == 0;
			
			
			// For example, a roll of 0.5 places the sprite halfway between GrannyKusokB's z and
			// GrannyKusokC's z.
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
            // Gap of 0.3 to 1 between neighbours; overlap by X is allowed.
            get { return Random.Range(0.3f, 1f); }
        }
        protected override bool SpawnYPosByPercentagedDistance
        {
            get { return false; }
        }
        protected override float TopPointOfSpawningRange
        {
            // The Y range of 1.3 to 1.6 places this seaweed higher than Seaweed1.
            get { return 1.6f; }
        }
        protected override float BotPointOfSpawningRange
        {
            get { return 1.3f; }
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
        /// Lerp clamps percentage to 0..1, so results stay between the B and C layers.
        /// </summary>
        private float GetDepth(float percentage)
        {
            var firstPoint = View.Depths2DContainer.GrannyKusokB.position;
            return Mathf.Lerp(firstPoint.z, View.Depths2DContainer.GrannyKusokC.position.z, percentage);
        }
        /// <summary>
        /// Re-rolls the sprite type after each spawn; the new value applies to the next object.
        /// </summary>
        protected override void OnObjectSpawned(Components.CSprite obj)
        {
            base.OnObjectSpawned(obj);
            
			_generateObjType = EnumUtils.Random<EObjType>();
        }
		public enum EObjType
        {
            T1,
            T2
        }
    }
}
