/*
 * Spawns drop counters between the nearest and farthest drop-counter edges in front of the stairs.
 * Each is one of two sprites with random tilt, scale and depth. OnObjectSpawned picks the sprite
 * for the next InstantiateNewObj call. Counters are registered for XY parallaxing on creation and
 * unregistered in DestroyObj.
 */
using Courage.Enums.Game.WorldDecorations;
using Courage.UI.Game.Factories;
using SyroLio.Core;
using SyroLio.Utils;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateHospitalDecorations
{
	using Components = Courage.UI.Components;
	public class GenerateHospitalDropCountersInFrontOfStairsCommand : GameGenerateDecorativeCSpriteObjectsCommand
	{
		public enum EObjType
		{
			T1,
			T2,
		}


		/// <summary>
		/// Rerolled in OnObjectSpawned and consumed by the next InstantiateNewObj. It begins as T1.
		/// </summary>
		private EObjType _generateObjType;


		public GenerateHospitalDropCountersInFrontOfStairsCommand() :
			base()
		{
		}


		protected override void OnAwake(params object[] args)
		{

			base.OnAwake(args);

			// The registration depth is the midpoint of the two edges. With edges at z 2 and z 6
			// it is 4, the centre of the range each counter draws from below.
			View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this, Mathf.Lerp(View.Depths2DContainer.HospitalNearestDropCountersEdge.position.z, View.Depths2DContainer.HospitalFarestDropCountersEdge.position.z, 0.5f));
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();

			View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
		}

		protected override Components.CSprite InstantiateNewObj()
		{
			Components.CSprite dropCounter = null;

			// Only T1 is tested, so T2 and anything else give DropCounter2.
			if(this._generateObjType == EObjType.T1)
				dropCounter = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.DropCounter1);
			else
				dropCounter = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.DropCounter2);

			dropCounter.transform.Rotate(0.0f, 0.0f, Random.Range(-25.0f, 25.0f));
			// Scale is 85% to 125%, larger than the 75% to 105% used behind the stairs.
			dropCounter.transform.localScale *= Random.Range(0.85f, 1.25f);
			MGTransformUtils.SetPosZ(dropCounter.transform, Random.Range(View.Depths2DContainer.HospitalNearestDropCountersEdge.position.z, View.Depths2DContainer.HospitalFarestDropCountersEdge.position.z));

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
				return Random.Range(0.1f, 1.1f);
			}
		}
		/// <summary>
		/// SpawnYPosByPercentagedDistance is not overridden here, so this band of -0.1 to -0.25 is
		/// read under the base class's own setting for it.
		/// </summary>
		protected override float TopPointOfSpawningRange
		{
			get
			{
				return -0.1f;
			}
		}
		protected override float BotPointOfSpawningRange
		{
			get
			{
				return -0.25f;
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
