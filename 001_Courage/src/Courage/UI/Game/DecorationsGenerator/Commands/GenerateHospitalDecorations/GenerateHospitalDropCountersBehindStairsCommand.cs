/*
 * Spawns drop-counter decorations, each one of two sprites with random tilt and scale. Each is
 * placed in depth between the stairs and the farthest drop-counter edge behind them. Every counter
 * is registered for XY parallaxing while it exists. OnObjectSpawned picks the sprite type for the
 * next InstantiateNewObj call, and DestroyObj removes the counter from XY parallaxing.
 */
using Courage.Enums.Game.WorldDecorations;
using Courage.UI.Game.Factories;
using SyroLio.Core;
using SyroLio.Utils;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateHospitalDecorations
{
	using Components = Courage.UI.Components;
	public class GenerateHospitalDropCountersBehindStairsCommand : GameGenerateDecorativeCSpriteObjectsCommand
	{
		public enum EObjType
		{
			T1,
			T2,
		}


		/// <summary>
		/// Set in OnObjectSpawned and read by the next InstantiateNewObj. It starts as T1, the enum
		/// default.
		/// </summary>
		private EObjType _generateObjType;


		public GenerateHospitalDropCountersBehindStairsCommand() :
			base()
		{
		}


		protected override void OnAwake(params object[] args)
		{
			base.OnAwake(args);

			// The command itself is registered at the Pictures depth, not at its counters' depths.
			// OnReleaseResources undoes this registration.
			View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this, View.Depths2DContainer.Pictures.position.z);
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();

			View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
		}

		protected override Components.CSprite InstantiateNewObj()
		{
			Components.CSprite dropCounter = null;

			// Any type other than T1 yields DropCounter2, so creation never falls through to a
			// null sprite here.
			if(this._generateObjType == EObjType.T1)
				dropCounter = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.DropCounter1);
			else
				dropCounter = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.DropCounter2);

			dropCounter.transform.Rotate(0.0f, 0.0f, Random.Range(-25.0f, 25.0f));
			dropCounter.transform.localScale *= Random.Range(0.75f, 1.05f);
			// Depth is drawn per counter between the Stairs z and the behind-stairs far edge z.
			MGTransformUtils.SetPosZ(dropCounter.transform, Random.Range(View.Depths2DContainer.Stairs.position.z, View.Depths2DContainer.HospitalFarestDropCountersEdgeBehindStairs.position.z));

			View.ParallaxController.AddObjForXYParallaxing(dropCounter.transform);

			return dropCounter;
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
				// A new gap from 0.1 to 1.1 is drawn on every read.
				return Random.Range(0.1f, 1.1f);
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
				// The spawn band runs from 0.2 down to 0.05, above the in-front-of-stairs band of
				// -0.1 to -0.25.
				return 0.2f;
			}
		}
		protected override float BotPointOfSpawningRange
		{
			get
			{
				return 0.05f;
			}
		}
		protected override bool AllowToOverlayRectAreasByX
		{
			get
			{
				return true;
			}
		}


		protected override void OnObjectSpawned(Components.CSprite obj)
		{
			base.OnObjectSpawned(obj);

			this._generateObjType = EnumUtils.Random<EObjType>();
		}
	}
}
