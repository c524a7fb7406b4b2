/*
 * Lays Plitka2 tiles along the wallpapers, mostly edge to edge, with an occasional gap and upward
 * bump. A one-in-four flag set in InstantiateNewObj lifts the band until OnObjectSpawned clears
 * it. Each tile is tracked for XY parallaxing from creation until DestroyObj.
 */
using Courage.Enums.Game.WorldDecorations;
using Courage.UI.Game.Factories;
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateHospitalDecorations
{
	using Components = Courage.UI.Components;
	public class GenerateHospitalPlitkaOnWallpapersCommand : GameGenerateDecorativeCSpriteObjectsCommand
	{
		/// <summary>
		/// Set when Random.Range(0, 4) returns 0, one case of four. It is reset after each spawn.
		/// </summary>
		protected bool SpawnObjOffsetedByY = false;


		public GenerateHospitalPlitkaOnWallpapersCommand() :
			base()
		{
		}


		protected override void OnAwake(params object[] args)
		{
			base.OnAwake(args);

			// The command registers at the Pictures depth even though its tiles sit at the
			// Wallpapers depth.
			View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this, View.Depths2DContainer.Pictures.position.z);
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();

			View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
		}

		protected override Components.CSprite InstantiateNewObj()
		{
			Components.CSprite plitka = null;

			plitka = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.Plitka2);
			// Sits 0.001 off the Wallpapers z, so tiles never share the wallpaper layer's exact
			// depth.
			MGTransformUtils.SetPosZ(plitka.transform, View.Depths2DContainer.Wallpapers.position.z - 0.001f);

			View.ParallaxController.AddObjForXYParallaxing(plitka.transform);

			this.SpawnObjOffsetedByY = (Random.Range(0, 4) == 0);

			return plitka;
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
				// One read in five gives a gap of 0.2 to 0.7. All other reads give 0, so tiles
				// abut.
				return Random.Range(0, 5) == 0 ? Random.Range(0.2f, 0.7f) : 0.0f;
			}
		}

		protected override bool SpawnYPosByPercentagedDistance
		{
			get
			{
				return false;
			}
		}
		protected override float TopPointOfSpawningRange
		{
			get
			{
				// Each bound draws its own bump. With the flag set, both land in 0.4 to 0.45
				// independently; without it, both are exactly 0.3.
				return 0.3f + (this.SpawnObjOffsetedByY ? Random.Range(0.1f, 0.15f) : 0.0f);
			}
		}
		protected override float BotPointOfSpawningRange
		{
			get
			{
				return 0.3f + (this.SpawnObjOffsetedByY ? Random.Range(0.1f, 0.15f) : 0.0f);
			}
		}


		protected override void OnObjectSpawned(Components.CSprite obj)
		{
			base.OnObjectSpawned(obj);

			this.SpawnObjOffsetedByY = false;
		}
	}
}
