/*
 * Spawns TV sets below the stairs, spaced 2 to 6 units apart in a very thin Y band. Each TV is
 * tilted by one of two fixed angles, scaled 1.0 to 1.25 times, placed up to 2 units below the
 * TvsOnStairs depth marker and added to XY parallax, and DestroyObj removes it again. The
 * generator itself is registered for X parallax one unit below that marker.
 */
using System;
using Courage.Enums.Game.WorldDecorations;
using Courage.UI.Game.Factories;
using SyroLio.Core;
using UnityEngine;
using UnityEngine.Events;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateGrannyDecorations
{
	public class GenerateGrannyTvBelowStairsCommand : GameGenerateDecorativeCSpriteObjectsCommand
	{
		public GenerateGrannyTvBelowStairsCommand()
		{
		}

		protected override void OnAwake(object[] args)
		{
			base.OnAwake(args);

            // The generator's parallax depth is 1 below the marker, in the middle of the 0 to 2
            // range its TVs are spread over.
            View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this, View.Depths2DContainer.TvsOnStairs.position.z - 1.0f);
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();

			View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
		}

		protected override Courage.UI.Components.CSprite InstantiateNewObj()
		{
			Courage.UI.Components.CSprite obj = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.GrannyTv);

			// Integer Random.Range(0, 2) returns 0 or 1. A 1 tilts the TV by 70 degrees and a 0 by
			// -30 degrees, so each angle is picked about half the time.
			obj.transform.Rotate(0.0f, 0.0f, UnityEngine.Random.Range(0, 2) != 0 ? 70.0f : -30.0f);
            obj.transform.localScale *= UnityEngine.Random.Range(1.0f, 1.25f);
            // Depth is the marker's z minus 0 to 2.
            obj.transform.SetPosZ(View.Depths2DContainer.TvsOnStairs.position.z - UnityEngine.Random.Range(0.0f, 2.0f));
            View.ParallaxController.AddObjForXYParallaxing(obj.transform);

			return obj;
		}

        protected override void DestroyObj(Courage.UI.Components.CSprite obj)
		{
			base.DestroyObj(obj);

			// Pairs with AddObjForXYParallaxing in InstantiateNewObj.
			View.ParallaxController.RemoveObjFromXYParallaxing(obj.transform);
		}

		protected override float NextObjXOffset
		{ 
			get {
				// Wide gaps of 2 to 6 units keep TVs sparse.
				return UnityEngine.Random.Range(2.0f, 6.0f);
			}
		}

		protected override float TopPointOfSpawningRange
		{
			get {
				// The band spans only 0.005, from -0.22 up to -0.215, so TVs share nearly one
				// height.
				return -0.215f;
			}
		}

		protected override float BotPointOfSpawningRange
		{
			get { 
				return -0.22f;
			}
		}
    }
}
