/*
 * Reuses the wallpaper picture generator below the stairs. It cancels the base's X parallax
 * registration of the generator and the XY parallax registration of each picture. It moves
 * pictures to the ClocksOnStairs depth marker and uses a Y band below zero.
 */
using System;
using Courage.Enums.Game.WorldDecorations;
using Courage.UI.Game.Factories;
using SyroLio.Core;
using UnityEngine;
using UnityEngine.Events;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateGrannyDecorations
{
	public class GenerateGrannyPicturesBelowStairsCommand : GenerateGrannyPicturesOnWallpapersCommand
	{
		public GenerateGrannyPicturesBelowStairsCommand()
		{
		}

		protected override void OnAwake(object[] args)
		{
			base.OnAwake(args);

			// Placed after base.OnAwake, which is where the X parallax registration happens.
			View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
		}

		protected override Courage.UI.Components.CSprite InstantiateNewObj()
		{
			Courage.UI.Components.CSprite obj = base.InstantiateNewObj();
			// Replaces the Pictures depth that base.InstantiateNewObj assigned.
			obj.transform.SetPosZ(View.Depths2DContainer.ClocksOnStairs.position.z);
			// Removes the XY parallax registration made by the base, leaving these pictures
			// unparallaxed.
			View.ParallaxController.RemoveObjFromXYParallaxing(obj.transform);

			return obj;
		}

		protected override float NextObjXOffset
		{ 
			get {
				// Same 0.02 to 0.4 gap as the base.
				return UnityEngine.Random.Range(0.02f, 0.4f);
			}
		}

        protected override float TopPointOfSpawningRange
        {
            get {
                // Y band from -0.3 up to -0.1.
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
