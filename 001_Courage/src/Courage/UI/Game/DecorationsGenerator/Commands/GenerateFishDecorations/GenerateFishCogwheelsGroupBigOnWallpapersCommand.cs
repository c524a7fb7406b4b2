/*
 * Spawns large cogwheel groups on the wallpaper layer behind the bloody hands. OnAwake registers
 * the whole command for horizontal parallax at the hands' depth, and OnReleaseResources
 * unregisters it. Each new group is also added to XY parallax, and DestroyObj removes it from
 * there before destroying it. The group type for the next spawn is re-picked after every spawn.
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
	public class GenerateFishCogwheelsGroupBigOnWallpapersCommand : GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<CogWheelsGroupController>
	{
		public enum EObjType
		{
			T1, T2
		}
		/// <summary>
		/// Holds T1, the enum default, until OnObjectSpawned first sets it.
		/// </summary>
		private EObjType _generateObjType;
		
		

		protected override void OnAwake(System.Object[] args)
		{
			base.OnAwake(args);
			
			// base.OnAwake runs first, then the command is registered for parallax with the hands'
			// z as its depth.
			View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this, View.Depths2DContainer.BloodyHands.position.z);
		}
		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();
			
			View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
		}
		protected override CogWheelsGroupController InstantiateNewObj()
		{
			CogWheelsGroupController obj;
			if(_generateObjType == EObjType.T1)
				obj = Singleton<WorldAttributesFactory>.Instance.CreateDecorationFromCache(EWorldAttributeType.CogwheelsGroupBig1).GetComponent<CogWheelsGroupController>();
			else
				obj = Singleton<WorldAttributesFactory>.Instance.CreateDecorationFromCache(EWorldAttributeType.CogwheelsGroupBig2).GetComponent<CogWheelsGroupController>();
			obj.transform.SetParent(Singleton<WorldAttributesFactory>.Instance.GoDecorationsContainer.transform, true);
			obj.transform.Rotate(0, 0, Random.Range(-180f, 180f));
			// The factor of 1.3 to 2 makes these the largest cogwheel groups among these
			// generators.
			obj.transform.localScale *= Random.Range(1.3f, 2f);
			// Subtracting 0.003 to 0.006 from the hands' z keeps each group at its own depth
			// slightly off that layer.
			obj.transform.SetPosZ(View.Depths2DContainer.BloodyHands.position.z - Random.Range(0.003f, 0.006f));
			View.ParallaxController.AddObjForXYParallaxing(obj.transform);
			return obj;
		}
		protected override void DestroyObj(CogWheelsGroupController obj)
		{
			// Parallax removal must precede Destroy so the controller drops the transform before
			// the object goes away.
			View.ParallaxController.RemoveObjFromXYParallaxing(obj.transform);
			UnityEngine.Object.Destroy(obj.gameObject);
		}	
	    
		protected override float NextObjXOffset					=> Random.Range(0.7f, 1.4f);
		/// <summary>
		/// SpawnYPosByPercentagedDistance is not overridden here, so the base setting decides how
		/// the 0.7 to 1 band is applied.
		/// </summary>
		protected override float TopPointOfSpawningRange		=> 1f;
		protected override float BotPointOfSpawningRange		=> .7f;
		
		protected override void OnObjectSpawned(CogWheelsGroupController obj)
		{
			base.OnObjectSpawned(obj);
			
			_generateObjType = SyroLio.Utils.EnumUtils.Random<EObjType>();
		}
	}
}
