/*
 * Reuses the wallpaper bloody-writing generator for the area below the stairs. It undoes the
 * base's parallax registrations, both the generator's X parallax and each object's XY parallax. It
 * moves each object to the BloodyHandsOnStairs depth, and it spawns them in a lower Y band.
 */
using System;
using Courage.Enums.Game.WorldDecorations;
using Courage.UI.Components;
using Courage.UI.Game.Factories;
using SyroLio.Core;
using UnityEngine;
using UnityEngine.Events;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateGrannyDecorations
{
	public class GenerateBloodyWrightingsBelowStairsCommand : GenerateBloodyWrightingsOnWallpapersCommand
	{
		public GenerateBloodyWrightingsBelowStairsCommand()
		{

		}

		protected override void OnAwake(object[] args)
		{
			base.OnAwake(args);

			// Must follow base.OnAwake, which is where the generator was added to X parallax.
			View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
		}

		protected override CSprite InstantiateNewObj()
		{
			CSprite obj = base.InstantiateNewObj();
			// Overrides the depth the base set from the BloodyHands marker.
			obj.transform.SetPosZ(View.Depths2DContainer.BloodyHandsOnStairs.position.z + 0.001f);
            // Undoes the XY parallax registration made inside base.InstantiateNewObj, so these
            // objects are not moved by parallax.
            View.ParallaxController.RemoveObjFromXYParallaxing(obj.transform);

			return obj;
		}

		protected override float NextObjXOffset
		{ 
			get {
				// Same 0.4 to 2.0 gap as the base; only the depth and Y band differ.
				return UnityEngine.Random.Range(0.4f, 2.0f);
			}
		}

        protected override float TopPointOfSpawningRange
        {
            get {
                // Y band from -0.3 up to -0.1, below the base's band of 0.1 to 0.5.
                return -0.1f;
            }
        }

        protected override float BotPointOfSpawningRange
        {
            get {
                return -0.3f;
            }
        }
    }
}
