/*
 * Spawns wall clocks in two kinds. After each spawn the kind for the next clock is chosen: wooden
 * three times in four, cat once in four. Each clock is tilted at random, placed at the Clocks
 * depth marker and added to XY parallax, and DestroyObj removes it again. The generator itself is
 * registered for X parallax at the same depth while it runs.
 */
using System;
using Courage.Enums.Game.WorldDecorations;
using Courage.UI.Game.Factories;
using SyroLio.Core;
using UnityEngine;
using UnityEngine.Events;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateGrannyDecorations
{
	public class GenerateGrannyClocksCommand : GameGenerateDecorativeCSpriteObjectsCommand
	{
		public enum EObjType
		{
			Wooden,
			Cat
		}

		/// <summary>
		/// Starts as Wooden, the enum's default, until OnObjectSpawned first sets it.
		/// </summary>
		EObjType _generateObjType;

		public GenerateGrannyClocksCommand()
		{
		}

		protected override void OnAwake(object[] args)
		{
			base.OnAwake(args);

			// Registered at the Clocks marker's depth, the same depth its clocks are given.
			View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this, View.Depths2DContainer.Clocks.position.z);
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();

			View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
		}

		protected override Courage.UI.Components.CSprite InstantiateNewObj()
		{
			Courage.UI.Components.CSprite obj = null; 

			if (_generateObjType == EObjType.Wooden)
			{
                obj = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.GrannyClockWooden);
				// Both kinds get a random tilt within ±17 degrees.
				obj.transform.Rotate(0.0f, 0.0f, UnityEngine.Random.Range(-17.0f, 17.0f));
				// Only wooden clocks are rescaled, by a factor of 0.85 to 1.09; cat clocks keep
				// the prefab scale.
				obj.transform.localScale *= UnityEngine.Random.Range(0.85f, 1.09f);
			}
			else if (_generateObjType == EObjType.Cat)
			{
                obj = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.GrannyClockCat);
				obj.transform.Rotate(0.0f, 0.0f, UnityEngine.Random.Range(-17.0f, 17.0f));
			}

			// Every clock sits exactly on the Clocks marker's depth.
			obj.transform.SetPosZ(View.Depths2DContainer.Clocks.position.z);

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
				// Small gaps of 0.2 to 0.4 units pack the clocks closely.
				return UnityEngine.Random.Range(0.2f, 0.4f);
			}
		}

		protected override float TopPointOfSpawningRange
		{
			get {
				// Y band from 0.4 up to 0.9, above the wallpaper pictures and writings.
				return 0.9f;
			}
		}

		protected override float BotPointOfSpawningRange
		{
			get { 
				return 0.4f;
			}
		}

		protected override void OnObjectSpawned(Courage.UI.Components.CSprite obj)
		{
			base.OnObjectSpawned(obj);

            // The integer Random.Range excludes its upper bound and returns 0 to 3. The values 0,
            // 1 and 2 pick Wooden and 3 picks Cat, so the odds are 3 in 4 against 1 in 4.
            if (UnityEngine.Random.Range(0, 4) < 3)
			{
				_generateObjType = EObjType.Wooden;
			}
			else
			{
				_generateObjType = EObjType.Cat;
			}
		}
	}
}
