/*
 * Spawns wallpaper pictures, each one of six sprites chosen at random, tilted up to 25 degrees,
 * scaled 85% to 110% and placed exactly at the Pictures depth. OnObjectSpawned sets the type used
 * by the next InstantiateNewObj call. Pictures are registered for XY parallaxing on creation and
 * removed in DestroyObj. GenerateHospitalXPicturesOnStairsCommand derives from this class, so
 * changes here also reach the stairs pictures.
 */
using Courage.Enums.Game.WorldDecorations;
using Courage.UI.Game.Factories;
using SyroLio.Core;
using SyroLio.Utils;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateHospitalDecorations
{
	using Components = Courage.UI.Components;
	public class GenerateHospitalXPicturesOnWallpapersCommand : GameGenerateDecorativeCSpriteObjectsCommand
	{
		public enum EObjType
		{
			T1,
			T2,
			T3,
			T4,
			T5,
			T6,
		}


		/// <summary>
		/// Private to this class but still driven for subclasses, because the inherited
		/// OnObjectSpawned rerolls it. It starts as T1.
		/// </summary>
		private EObjType _generateObjType;


		public GenerateHospitalXPicturesOnWallpapersCommand() :
			base()
		{
		}


		protected override void OnAwake(params object[] args)
		{
			base.OnAwake(args);

			// Registers the command at the Pictures depth. The stairs subclass removes this
			// registration right after calling this method.
			View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this, View.Depths2DContainer.Pictures.position.z);
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();

			View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
		}

		protected override Components.CSprite InstantiateNewObj()
		{
			Components.CSprite picture = null;

			// picture stays null only if EObjType gains a member with no branch, and the Rotate
			// call below would then fail.
			if(this._generateObjType == EObjType.T1)
				picture = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.XPicture1);
			else if(this._generateObjType == EObjType.T2)
				picture = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.XPicture2);
			else if(this._generateObjType == EObjType.T3)
				picture = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.XPicture3);
			else if(this._generateObjType == EObjType.T4)
				picture = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.XPicture4);
			else if(this._generateObjType == EObjType.T5)
				picture = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.XPicture5);
			else if(this._generateObjType == EObjType.T6)
				picture = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.XPicture6);

			// The stairs subclass calls this method and then overrides only z and the parallax
			// registration, so the tilt and scale set here apply there too.
			picture.transform.Rotate(0.0f, 0.0f, Random.Range(-25.0f, 25.0f));
			picture.transform.localScale *= Random.Range(0.85f, 1.1f);
			// This is exactly the Pictures depth; posters sit 0.001 off it.
			MGTransformUtils.SetPosZ(picture.transform, View.Depths2DContainer.Pictures.position.z);

			// Paired with the removal in DestroyObj.
			View.ParallaxController.AddObjForXYParallaxing(picture.transform);

			return picture;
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
				// A gap of 0.02 to 0.4 is drawn on each read, and the stairs subclass repeats the
				// same range.
				return Random.Range(0.02f, 0.4f);
			}
		}
		protected override float TopPointOfSpawningRange
		{
			get
			{
				// The band of 0.6 to 0.2 is replaced by -0.1 to -0.3 in the stairs subclass.
				return 0.6f;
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

			// Chooses the sprite for the next InstantiateNewObj. Every EObjType member has a
			// branch there, so a picture is always created.
			this._generateObjType = EnumUtils.Random<EObjType>();
		}
	}
}
