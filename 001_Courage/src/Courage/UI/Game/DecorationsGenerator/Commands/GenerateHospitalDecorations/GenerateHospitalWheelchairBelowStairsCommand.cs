/*
 * Spawns sparse Wheelchair decorations below the stairs, each with a random tilt, scale and depth
 * around the TvsOnStairs layer. Chairs join XY parallaxing when created and leave it in
 * DestroyObj. The command itself is registered for X parallaxing until OnReleaseResources.
 */
using Courage.Enums.Game.WorldDecorations;
using Courage.UI.Game.Factories;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateHospitalDecorations
{
	using Components = Courage.UI.Components;
	public class GenerateHospitalWheelchairBelowStairsCommand : GameGenerateDecorativeCSpriteObjectsCommand
	{
		public GenerateHospitalWheelchairBelowStairsCommand() :
			base()
		{
		}


		protected override void OnAwake(params object[] args)
		{
			base.OnAwake(args);

			// Registered at TvsOnStairs z minus 1, the middle of the 0 to 2 range subtracted for
			// each chair below.
			View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this, View.Depths2DContainer.TvsOnStairs.position.z - 1.0f);
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();

			View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
		}

		protected override Components.CSprite InstantiateNewObj()
		{
			Components.CSprite wheelchair = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.Wheelchair);
			// Tilt is up to 90 degrees either way, wider than the 25 used for pictures, and scale
			// is 100% to 130%.
			wheelchair.transform.Rotate(0.0f, 0.0f, Random.Range(-90.0f, 90.0f));
			wheelchair.transform.localScale *= Random.Range(1.0f, 1.3f);
			// For example, with TvsOnStairs at z 5, chairs land between z 3 and z 5.
			MGTransformUtils.SetPosZ(wheelchair.transform, View.Depths2DContainer.TvsOnStairs.position.z - Random.Range(0.0f, 2.0f));

			View.ParallaxController.AddObjForXYParallaxing(wheelchair.transform);

			return wheelchair;
		}

		protected override void DestroyObj(Components.CSprite obj)
		{
			base.DestroyObj(obj);

			View.ParallaxController.RemoveObjFromXYParallaxing(obj.transform);
		}


		protected override float NextObjXOffset
		{
			get
			{
				// Gaps of 2 to 6 spread the chairs far apart.
				return Random.Range(2.0f, 6.0f);
			}
		}

		protected override float TopPointOfSpawningRange
		{
			get
			{
				// The band is narrow, from -0.19 down to -0.22.
				return -0.19f;
			}
		}
		protected override float BotPointOfSpawningRange
		{
			get
			{
				return -0.22f;
			}
		}
	}
}
