/*
 * Reuses the wallpaper X-picture generator for the stairs. Base methods still choose the type,
 * tilt and scale. This class then moves each picture to the ClocksOnStairs depth, takes it back
 * out of XY parallaxing, and undoes the base's command registration.
 */
using Courage.Enums.Game.WorldDecorations;
using Courage.UI.Game.Factories;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateHospitalDecorations
{
	using Components = Courage.UI.Components;
	public class GenerateHospitalXPicturesOnStairsCommand : GenerateHospitalXPicturesOnWallpapersCommand
	{
		public GenerateHospitalXPicturesOnStairsCommand() :
			base()
		{
		}

		protected override void OnAwake(params object[] args)
		{
			base.OnAwake(args);

			// base.OnAwake has just registered this command at the Pictures depth. Removing it
			// here leaves the command unregistered.
			View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
		}

		protected override Components.CSprite InstantiateNewObj()
		{
			Components.CSprite picture = base.InstantiateNewObj();
			// Replaces the Pictures depth set by the base with the ClocksOnStairs depth.
			MGTransformUtils.SetPosZ(picture.transform, View.Depths2DContainer.ClocksOnStairs.position.z);

			// Undoes the XY parallax registration made inside base.InstantiateNewObj.
			View.ParallaxController.RemoveObjFromXYParallaxing(picture.transform);

			return picture;
		}


		protected override float NextObjXOffset
		{
			get
			{
				return Random.Range(0.02f, 0.4f);
			}
		}
		protected override float TopPointOfSpawningRange
		{
			get
			{
				// The band of -0.1 to -0.3 replaces the base band of 0.6 to 0.2.
				return -0.1f;
			}
		}
		protected override float BotPointOfSpawningRange
		{
			get
			{
				return -0.3f;
			}
		}
	}
}
