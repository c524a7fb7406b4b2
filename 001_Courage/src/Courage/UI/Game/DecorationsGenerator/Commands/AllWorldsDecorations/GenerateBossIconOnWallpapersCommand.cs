/*
 * Spawns the boss icon for the current world (Granny, Fish, Puppet or Hospital) on the BloodyHands
 * depth layer, gives each one a random tilt and hands it to the parallax controller for X and Y
 * parallax. OnAwake registers the command itself for X parallax at that same depth and
 * OnReleaseResources removes it, so the two calls bracket the command's life. InstantiateNewObj
 * also calls FinishCommandOnAllObjsDestroyed right after each spawn.
 */
using Courage.Enums.Game;
using Courage.Enums.Game.WorldDecorations;
using Courage.UI.Game.Factories;
using SyroLio.Core;
using UnityEngine;
namespace Courage.UI.Game.DecorationsGenerator.Commands.AllWorldsDecorations
{
	using Components = Courage.UI.Components;
	public class GenerateBossIconOnWallpapersCommand : GameGenerateDecorativeCSpriteObjectsCommand
	{
		protected override void OnAwake(params object[] args)
		{
			base.OnAwake(args);
				View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(
						this,
						View.Depths2DContainer.BloodyHands.position.z);
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();
			
			View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
		}

		protected override Components.CSprite InstantiateNewObj()
		{
			Components.CSprite newObj = null;

			if (Model.CurrentWorldType == EWorldType.Granny)
				newObj = WorldAttributesFactory.Instance.CreateDecoration(
				EWorldAttributeType.GrannyIcon);
			else if (Model.CurrentWorldType == EWorldType.Fish)
				newObj = WorldAttributesFactory.Instance.CreateDecoration(
				EWorldAttributeType.FishIcon);
			else if (Model.CurrentWorldType == EWorldType.Puppet)
				newObj = WorldAttributesFactory.Instance.CreateDecoration(
				EWorldAttributeType.PuppetIcon);
			else if (Model.CurrentWorldType == EWorldType.Hospital)
				newObj = WorldAttributesFactory.Instance.CreateDecoration(
				EWorldAttributeType.HospitalIcon);	
				
			// Random tilt about Z between -15 and 15 degrees, so the icons do not all sit level.
			newObj.transform.Rotate(
				0f, 
				0f, 
				UnityEngine.Random.Range(-15f, 15f));
				
			// Uses the same z that OnAwake used to register the command, so the icon and its
			// generator share one depth.
			MGTransformUtils.SetPosZ(
					newObj.transform,
					View.Depths2DContainer.BloodyHands.position.z);
					
			// The Granny boss decorations parallax only on X, but this icon moves on both axes;
			// DestroyObj removes it from XY parallax again.
			View.ParallaxController.AddObjForXYParallaxing(newObj.transform);
			
			FinishCommandOnAllObjsDestroyed();
			
			
			return newObj;
		}
		
		protected override void DestroyObj(Components.CSprite obj)
		{
			base.DestroyObj(obj);
					
			View.ParallaxController.RemoveObjFromXYParallaxing(obj.transform);
		}

		protected override float NextObjXOffset
		{
			get { return 0f; }
		}
		
		/// <summary>
		/// Top and bottom are both 0.32, so every icon spawns at that one Y value.
		/// </summary>
		protected override float TopPointOfSpawningRange
		{
				get { return 0.32f; }
		}
		protected override float BotPointOfSpawningRange
		{
				get { return 0.32f; }
		}
		
	}
}
