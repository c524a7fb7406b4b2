/*
 * Spawns boss cogwheels moving to the right. Each spawn picks one of two cogwheel sprites at
 * random and gets a random size and a random depth between the GrannyKusokA and GrannyKusokB
 * layers. Each object is tied to the girl's camera mount by a
 * ChangeTargetPositionRelativelyToReferenceCommand and added to X parallax. DestroyObj gives the
 * sprite back to the factory, ends that command and removes the sprite from parallax.
 * OnObjectSpawned rolls the sprite type after each spawn.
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
    public class GenerateFishCogwheelsAndCornerPipeCommand : GameGenerateDecorativeCSpriteObjectsCommand
    {
        /// <summary>
        /// Type for the next InstantiateNewObj. Before the first roll it holds the enum default,
        /// T1, so the first object is always BossCogwheel1.
        /// </summary>
        private EObjType _generateObjType;
		
        protected override void OnAwake(params object[] args)
        {
            base.OnAwake(args);
			
			// Registers the command at the midpoint of its depth range, while each object gets its
			// own random depth.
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
			
			
            if (_generateObjType == EObjType.T1)
                newObj = WorldAttributesFactory.Instance.CreateDecoration(
                    EWorldAttributeType.BossCogwheel1);
            else
                newObj = WorldAttributesFactory.Instance.CreateDecoration(
                    EWorldAttributeType.BossCogwheel2);
					
            // Multiplies the prefab's scale by a factor from 0.8 to 1.2.
            newObj.transform.localScale *= Random.Range(0.8f, 1.2f);
			
			
			// For example, a roll of 0.25 puts the object a quarter of the way from GrannyKusokA's
			// z to GrannyKusokB's z.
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
            
			// Stops the follow command attached in InstantiateNewObj so it no longer moves the
			// returned sprite.
			obj.GetComponent<ChangeTargetPositionRelativelyToReferenceCommand>().Terminate(true);
			
			View.ParallaxController.RemoveObjFromXParallaxing(obj.transform);
        }

        protected override float NextObjXOffset
        {
            // Random gap of 0.3 to 0.7 between neighbours; AllowToOverlayRectAreasByX is on, so
            // objects may still overlap.
            get { return Random.Range(0.3f, 0.7f); }
        }
        protected override bool SpawnYPosByPercentagedDistance
        {
            get { return false; }
        }
        protected override float TopPointOfSpawningRange
        {
            get { return 0.5f; }
        }
        protected override float BotPointOfSpawningRange
        {
            // The Y spawn range runs from -0.3 up to 0.5.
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
        /// Mathf.Lerp clamps percentage to 0..1, so 0 gives GrannyKusokA's z and 1 gives
        /// GrannyKusokB's z.
        /// </summary>
        private float GetDepth(float percentage)
        {
            var firstPoint = View.Depths2DContainer.GrannyKusokA.position;
            return Mathf.Lerp(firstPoint.z, View.Depths2DContainer.GrannyKusokB.position.z, percentage);
        }
        /// <summary>
        /// Rolls the type only after a spawn, so it applies to the next object and not to the one
        /// just placed.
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
