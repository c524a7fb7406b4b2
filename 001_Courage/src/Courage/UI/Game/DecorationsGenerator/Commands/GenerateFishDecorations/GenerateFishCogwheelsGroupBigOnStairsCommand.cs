/*
 * Spawns large cogwheel groups on the stairs through a base generator that fills an area past the
 * camera's right edge. Each new group uses the type chosen after the previous spawn. It gets a
 * random rotation, a 1.1 to 1.5 scale factor and a depth just short of the stairs' cogwheel
 * marker. DestroyObj simply destroys the game object.
 */
using Courage.UI.Game.Factories;
using Courage.UI.Game.Commands;
using Courage.UI.Game.DecorationsGenerator.Commands.GenerateFishDecorations.Components;
using Courage.Enums.Game.WorldDecorations;
using SyroLio.Core;
using SyroLio.Utils;
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateFishDecorations
{
	public class GenerateFishCogwheelsGroupBigOnStairsCommand : GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<CogWheelsGroupController>
	{
		public enum EObjType
		{
			T1, T2
		}
		/// <summary>
		/// Consumed by the next InstantiateNewObj call. Before the first OnObjectSpawned it holds
		/// T1, the enum default.
		/// </summary>
		private EObjType _generateObjType;
		
		
		
		protected override CogWheelsGroupController InstantiateNewObj()
		{
			CogWheelsGroupController obj;
			if(_generateObjType == EObjType.T1)
				obj = Singleton<WorldAttributesFactory>.Instance.CreateDecorationFromCache(EWorldAttributeType.CogwheelsGroupBig1).GetComponent<CogWheelsGroupController>();
			else
				obj = Singleton<WorldAttributesFactory>.Instance.CreateDecorationFromCache(EWorldAttributeType.CogwheelsGroupBig2).GetComponent<CogWheelsGroupController>();
			obj.transform.SetParent(Singleton<WorldAttributesFactory>.Instance.GoDecorationsContainer.transform, true);
			obj.transform.Rotate(0, 0, Random.Range(-180f, 180f));
			obj.transform.localScale *= Random.Range(1.1f,1.5f);
			// Subtracting 0.001 to 0.003 from the marker's z spreads groups over slightly
			// different depths, so neighbours do not share one z.
			obj.transform.SetPosZ(View.Depths2DContainer.CogwheelGroupOnStairs.position.z - Random.Range(0.001f, 0.003f));
			return obj;
		}
		protected override void DestroyObj(CogWheelsGroupController obj)
		{
			UnityEngine.Object.Destroy(obj.gameObject);
		}	
	    
		protected override float NextObjXOffset					=> Random.Range(0.5f, 1f);
		protected override bool SpawnYPosByPercentagedDistance	=> false;
		/// <summary>
		/// Both bounds are negative, placing the spawn band between -0.8 and -0.6.
		/// </summary>
		protected override float TopPointOfSpawningRange		=> -.6f;
		protected override float BotPointOfSpawningRange		=> -.8f;
		
		protected override void OnObjectSpawned(CogWheelsGroupController obj)
		{
			base.OnObjectSpawned(obj);
			
			// Re-rolled after every spawn, so consecutive groups can be the same type.
			_generateObjType = SyroLio.Utils.EnumUtils.Random<EObjType>();
		}
	}
}
