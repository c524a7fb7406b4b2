/*
 * Spawns bloody writings on the wallpaper in two kinds. The kind for the next object is drawn at
 * random after each spawn. Each writing is tilted by up to 27 degrees either way, scaled 0.8 to
 * 1.2 times, placed just above the BloodyHands depth marker and added to XY parallax, which
 * DestroyObj undoes. The generator registers itself for X parallax at that marker's depth while it
 * runs.
 */
using System;
using Courage.Enums.Game.WorldDecorations;
using Courage.UI.Components;
using Courage.UI.Game.Factories;
using SyroLio.Core;
using SyroLio.Utils;
using UnityEngine;
using UnityEngine.Events;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateGrannyDecorations
{
	public class GenerateBloodyWrightingsOnWallpapersCommand : GameGenerateDecorativeCSpriteObjectsCommand
	{
		public enum EObjType
		{
			T1,
			T2
		}

		/// <summary>
		/// Holds T1, the enum default, until OnObjectSpawned first assigns it.
		/// </summary>
		EObjType _generateObjType;

		public GenerateBloodyWrightingsOnWallpapersCommand()
		{

		}

		protected override void OnAwake(object[] args)
		{
			base.OnAwake(args);

			// The generator is registered at the same depth as its objects, apart from their 0.001
			// offset.
			View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this, View.Depths2DContainer.BloodyHands.position.z);
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();

			// Pairs with the registration in OnAwake.
			View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
		}

		protected override CSprite InstantiateNewObj()
		{
			CSprite obj = null;

			if (_generateObjType == EObjType.T1)
			{
                obj = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.BloodyWrightings1);
			}
			else if (_generateObjType == EObjType.T2)
			{
                obj = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.BloodyWrightings2);
			}

			// Rotation around z only, a random tilt within ±27 degrees.
			obj.transform.Rotate(0.0f, 0.0f, UnityEngine.Random.Range(-27.0f, 27.0f));

			// Multiplies the prefab's scale; for example, a scale of 1 becomes 0.8 to 1.2.
			obj.transform.localScale *= UnityEngine.Random.Range(0.8f, 1.2f);

			// The small 0.001 offset puts the writings just beyond the marker itself rather than
			// exactly on it.
			obj.transform.SetPosZ(View.Depths2DContainer.BloodyHands.position.z + 0.001f);

            View.ParallaxController.AddObjForXYParallaxing(obj.transform);
			
            return obj;
		}

        protected override void DestroyObj(CSprite obj)
		{
			base.DestroyObj(obj);

			// Pairs with AddObjForXYParallaxing in InstantiateNewObj.
			View.ParallaxController.RemoveObjFromXYParallaxing(obj.transform);
		}

		protected override float NextObjXOffset
		{ 
			get {
				// Horizontal gap to the next writing, 0.4 to 2.0 units.
				return UnityEngine.Random.Range(0.4f, 2.0f);
			}
		}

		protected override float TopPointOfSpawningRange
		{
			get {
				// Top of a Y band that reaches down to 0.1.
				return 0.5f;
			}
		}

		protected override float BotPointOfSpawningRange
		{
			get { 
				return 0.1f;
			}
		}

		protected override void OnObjectSpawned(CSprite obj)
		{
			base.OnObjectSpawned(obj);

			// The draw decides which of the two sprites InstantiateNewObj builds next.
			_generateObjType = EnumUtils.Random<EObjType>();
		}
	}
}
