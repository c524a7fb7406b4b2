/*
 * Lays Plitka1 tiles along the stairs, mostly edge to edge, with an occasional gap and an
 * occasional upward bump. InstantiateNewObj sets a one-in-four flag that lifts the spawn band, and
 * OnObjectSpawned clears it. Tiles join XY parallaxing on creation and leave it in DestroyObj.
 */
using Courage.Enums.Game.WorldDecorations;
using Courage.UI.Game.Factories;
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateHospitalDecorations
{
	using Components = Courage.UI.Components;
	public class GenerateHospitalPlitkaOnStairsCommand : GameGenerateDecorativeCSpriteObjectsCommand
	{
		/// <summary>
		/// Set for about a quarter of tiles because Random.Range(0, 4) returns 0 to 3. It stays set
		/// from InstantiateNewObj until OnObjectSpawned resets it.
		/// </summary>
		protected bool SpawnObjOffsetedByY = false;


		public GenerateHospitalPlitkaOnStairsCommand() :
			base()
		{
		}


		protected override void OnAwake(params object[] args)
		{
			base.OnAwake(args);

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

			plitka = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.Plitka1);
			// Sits 0.001 off the Stairs depth, so the tile never shares the stairs' exact z.
			MGTransformUtils.SetPosZ(plitka.transform, View.Depths2DContainer.Stairs.position.z - 0.001f);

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
				// One read in seven (Random.Range(0, 7) == 0) gives a gap of 0.1 to 0.4. All other
				// reads add no extra offset.
				return Random.Range(0, 7) == 0 ? Random.Range(0.1f, 0.4f) : 0.0f;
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
				// Top and bottom each draw their own bump. While the flag is set, they are two
				// values in -0.31 to -0.28 in either order; when it is clear, both are -0.33.
				return -0.33f + (this.SpawnObjOffsetedByY ? Random.Range(0.02f, 0.05f) : 0.0f);
			}
		}
		protected override float BotPointOfSpawningRange
		{
			get
			{
				return -0.33f + (this.SpawnObjOffsetedByY ? Random.Range(0.02f, 0.05f) : 0.0f);
			}
		}


		protected override void OnObjectSpawned(Components.CSprite obj)
		{
			base.OnObjectSpawned(obj);

			this.SpawnObjOffsetedByY = false;
		}
	}
}
