/*
 * Spawns wallpaper posters, each one of two sprites, tilted up to 25 degrees, scaled 85% to 110%
 * and set just off the Pictures depth. OnObjectSpawned picks the next poster's sprite. Each poster
 * is registered for XY parallaxing when created and unregistered in DestroyObj.
 */
using Courage.Enums.Game.WorldDecorations;
using Courage.UI.Game.Factories;
using SyroLio.Core;
using SyroLio.Utils;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateHospitalDecorations
{
	using Components = Courage.UI.Components;
	public class GenerateHospitalPosterPicturesOnWallpapersCommand : GameGenerateDecorativeCSpriteObjectsCommand
	{
		public enum EObjType
		{
			T1,
			T2,
		}


		/// <summary>
		/// Consumed by InstantiateNewObj and rerolled in OnObjectSpawned. It starts as T1.
		/// </summary>
		private EObjType _generateObjType;


		public GenerateHospitalPosterPicturesOnWallpapersCommand() :
			base()
		{
		}


		protected override void OnAwake(params object[] args)
		{
			base.OnAwake(args);

			// The command is registered at the Pictures depth, and OnReleaseResources removes it.
			View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this, View.Depths2DContainer.Pictures.position.z);
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();

			View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
		}

		protected override Components.CSprite InstantiateNewObj()
		{
			Components.CSprite poster = null;

			// Anything but T1 gives PosterPicture2, so poster is never left null.
			if(this._generateObjType == EObjType.T1)
				poster = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.PosterPicture1);
			else
				poster = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.PosterPicture2);
			
			poster.transform.Rotate(0.0f, 0.0f, Random.Range(-25.0f, 25.0f));
			poster.transform.localScale *= Random.Range(0.85f, 1.1f);
			// The +0.001 keeps posters off the exact Pictures depth that the wallpaper X pictures
			// use, so the two never share a z.
			MGTransformUtils.SetPosZ(poster.transform, View.Depths2DContainer.Pictures.position.z + 0.001f);

			View.ParallaxController.AddObjForXYParallaxing(poster.transform);

			return poster;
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
				// A gap of 0.1 to 0.6 is drawn on each read.
				return Random.Range(0.1f, 0.6f);
			}
		}
		protected override float TopPointOfSpawningRange
		{
			get
			{
				// The band of 0.5 to 0.2 lies inside the wallpaper X pictures' band of 0.6 to 0.2.
				return 0.5f;
			}
		}
		protected override float BotPointOfSpawningRange
		{
			get
			{
				return 0.2f;
			}
		}


		protected override void OnObjectSpawned(Components.CSprite obj)
		{
			base.OnObjectSpawned(obj);

			this._generateObjType = EnumUtils.Random<EObjType>();
		}
	}
}
