/*
 * Spawns large cogwheel groups behind the handrails, using a base generator that fills an area
 * past the camera's right edge. InstantiateNewObj builds one group of the currently chosen type,
 * then rotates, enlarges and places it a small random step beyond the handrails' depth.
 * OnObjectSpawned then picks the type for the following group, and DestroyObj removes the game
 * object.
 */
using Courage.UI.Components;
using Courage.UI.Game.Commands;
using Courage.UI.Game.DecorationsGenerator.Commands.GenerateFishDecorations.Components;
using SyroLio.Utils;
using System;
using Courage.Enums.Game.WorldDecorations;
using Courage.UI.Game.Factories;
using SyroLio.Core;
using UnityEngine;
using Random = UnityEngine.Random;


namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateFishDecorations
{
	public class GenerateFishCogwheelsGroupBigBehindHandrailsCommand : GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<CogWheelsGroupController>
	{
		public enum EObjType
		{
			T1, T2
		}
		/// <summary>
		/// Read by the next InstantiateNewObj call. Until OnObjectSpawned first runs, it holds the
		/// enum default, T1.
		/// </summary>
		private EObjType _generateObjType;
		
		
		
		protected override CogWheelsGroupController InstantiateNewObj()
		{
			CogWheelsGroupController obj;
			if(_generateObjType == EObjType.T1)
				obj = Singleton<WorldAttributesFactory>.Instance.CreateDecorationFromCache(EWorldAttributeType.CogwheelsGroupBig1).GetComponent<CogWheelsGroupController>();
			else
				obj = Singleton<WorldAttributesFactory>.Instance.CreateDecorationFromCache(EWorldAttributeType.CogwheelsGroupBig2).GetComponent<CogWheelsGroupController>();
			// worldPositionStays is true, so reparenting keeps the object's world placement.
			obj.transform.SetParent(Singleton<WorldAttributesFactory>.Instance.GoDecorationsContainer.transform, true);
			obj.transform.Rotate(0, 0, Random.Range(-180f, 180f));
			obj.transform.localScale *= Random.Range(1.1f, 1.4f);
			// Adding 0.001 to 0.003 to the handrails' z gives each group its own depth, so
			// overlapping groups rarely share one z.
			obj.transform.SetPosZ(View.Depths2DContainer.Handrails.position.z + Random.Range(0.001f, 0.003f));
			return obj;
		}
		protected override void DestroyObj(CogWheelsGroupController obj)
		{
			UnityEngine.Object.Destroy(obj.gameObject);
		}	
	    
		protected override float NextObjXOffset					=> Random.Range(0.7f, 1.4f);
		protected override bool SpawnYPosByPercentagedDistance	=> false;
		protected override float TopPointOfSpawningRange		=> 0.2f;
		/// <summary>
		/// With the top at 0.2 and the bottom at -0.2, groups spawn across a band rather than at a
		/// single height.
		/// </summary>
		protected override float BotPointOfSpawningRange		=> -.2f;
		
		protected override void OnObjectSpawned(CogWheelsGroupController obj)
		{
			base.OnObjectSpawned(obj);
			
			// The type is chosen after a spawn, so it only affects the next group created.
			_generateObjType = SyroLio.Utils.EnumUtils.Random<EObjType>();
		}
	}
}
