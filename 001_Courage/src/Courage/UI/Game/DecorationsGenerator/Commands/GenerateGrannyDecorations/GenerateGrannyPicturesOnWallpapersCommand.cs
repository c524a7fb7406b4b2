/*
 * Spawns wallpaper pictures in four kinds. The kind for the next picture is drawn at random after
 * each spawn. Each picture is tilted by up to 25 degrees either way, scaled 0.85 to 1.1 times,
 * placed at the Pictures depth marker and added to XY parallax, and DestroyObj removes it again.
 * The generator registers itself for X parallax at the same depth from OnAwake until
 * OnReleaseResources.
 */
using System;
using Courage.Enums.Game.WorldDecorations;
using Courage.UI.Game.Factories;
using SyroLio.Core;
using SyroLio.Utils;
using UnityEngine;
using UnityEngine.Events;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateGrannyDecorations
{
	public class GenerateGrannyPicturesOnWallpapersCommand : GameGenerateDecorativeCSpriteObjectsCommand
	{
		public enum EObjType
		{
			T1,
			T2,
			T3,
			T4
		}

		/// <summary>
		/// Holds T1, the enum default, until OnObjectSpawned first assigns it.
		/// </summary>
		EObjType _generateObjType;

		public GenerateGrannyPicturesOnWallpapersCommand()
		{
		}

		protected override void OnAwake(object[] args)
		{
			base.OnAwake(args);

			// Registration depth equals the depth given to each picture.
			View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this, View.Depths2DContainer.Pictures.position.z);
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();

			// Pairs with the registration in OnAwake.
			View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
		}

		protected override Courage.UI.Components.CSprite InstantiateNewObj()
		{
			Courage.UI.Components.CSprite obj = null;

			// Maps T1 to T4 onto GrannyPicture1 to GrannyPicture4.
			if (_generateObjType == EObjType.T1)
			{
                obj = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.GrannyPicture1);
			}
			else if (_generateObjType == EObjType.T2)
			{
                obj = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.GrannyPicture2);
			}
			else if (_generateObjType == EObjType.T3)
			{
                obj = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.GrannyPicture3);
			}
			else if (_generateObjType == EObjType.T4)
			{
                obj = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.GrannyPicture4);
			}

            // Random tilt around z within ±25 degrees.
            obj.transform.Rotate(0.0f, 0.0f, UnityEngine.Random.Range(-25.0f, 25.0f));

            // Multiplies the existing scale; a scale of 1 becomes 0.85 to 1.1.
            obj.transform.localScale *= UnityEngine.Random.Range(0.85f, 1.1f);

			obj.transform.SetPosZ(View.Depths2DContainer.Pictures.position.z);

            // The below-stairs subclass removes this registration again right after calling this
            // method.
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
				// Gaps can be as small as 0.02 units, so pictures may nearly touch.
				return UnityEngine.Random.Range(0.02f, 0.4f);
			}
		}

		protected override float TopPointOfSpawningRange
		{
			get {
				// Y band from 0.2 up to 0.6.
				return 0.6f;
			}
		}

		protected override float BotPointOfSpawningRange
		{
			get { 
				return 0.2f;
			}
		}

		protected override void OnObjectSpawned(Courage.UI.Components.CSprite obj)
		{
			base.OnObjectSpawned(obj);

			// Decides which of the four sprites InstantiateNewObj builds next.
			_generateObjType = EnumUtils.Random<EObjType>();
		}
	}
}
