/*
 * Spawns small cogwheel groups on the wallpaper layer near the bloody hands. It uses three
 * variants instead of two, and a wider spawn band from 0.1 to 0.9. The command is registered for
 * horizontal parallax at the hands' depth from OnAwake until OnReleaseResources. Each group joins
 * XY parallax on creation and leaves it in DestroyObj before being destroyed. The variant for the
 * next spawn is drawn after each spawn.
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
	public class GenerateFishCogwheelsGroupSmallOnWallpapersCommand : GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<CogWheelsGroupController>
	{
		public enum EObjType
		{
			T1, T2, T3
		}
		/// <summary>
		/// Read by the next InstantiateNewObj call. It starts as T1, the enum default.
		/// </summary>
		private EObjType _generateObjType;
		
		

		protected override void OnAwake(System.Object[] args)
		{
			base.OnAwake(args);
			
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
			// T1 and T2 map to their own small variants, and any other value, here T3, falls
			// through to CogwheelsGroupSmall3.
			if(_generateObjType == EObjType.T1)
				obj = Singleton<WorldAttributesFactory>.Instance.CreateDecorationFromCache(EWorldAttributeType.CogwheelsGroupSmall1).GetComponent<CogWheelsGroupController>();
			else if(_generateObjType == EObjType.T2)
				obj = Singleton<WorldAttributesFactory>.Instance.CreateDecorationFromCache(EWorldAttributeType.CogwheelsGroupSmall2).GetComponent<CogWheelsGroupController>();
			else
				obj = Singleton<WorldAttributesFactory>.Instance.CreateDecorationFromCache(EWorldAttributeType.CogwheelsGroupSmall3).GetComponent<CogWheelsGroupController>();
			obj.transform.SetParent(Singleton<WorldAttributesFactory>.Instance.GoDecorationsContainer.transform, true);
			obj.transform.Rotate(0, 0, Random.Range(-180f, 180f));
			// Scaling by 0.8 to 1.2 can shrink or enlarge the prefab.
			obj.transform.localScale *= Random.Range(0.8f, 1.2f);
			// Subtracting 0.001 to 0.003 from the hands' z gives each group a slightly different
			// depth.
			obj.transform.SetPosZ(View.Depths2DContainer.BloodyHands.position.z - Random.Range(0.001f, 0.003f));
			View.ParallaxController.AddObjForXYParallaxing(obj.transform);
			return obj;
		}
		protected override void DestroyObj(CogWheelsGroupController obj)
		{
			// Parallax removal must happen before Destroy, while the transform still exists.
			View.ParallaxController.RemoveObjFromXYParallaxing(obj.transform);
			UnityEngine.Object.Destroy(obj.gameObject);
		}	
	    
		protected override float NextObjXOffset					=> Random.Range(0.7f, 1.4f);
		/// <summary>
		/// SpawnYPosByPercentagedDistance keeps the base setting, which governs how this band is
		/// used.
		/// </summary>
		protected override float TopPointOfSpawningRange		=> .9f;
		protected override float BotPointOfSpawningRange		=> .1f;
		
		protected override void OnObjectSpawned(CogWheelsGroupController obj)
		{
			base.OnObjectSpawned(obj);

			// Drawn after each spawn, so the first group always uses the initial T1 unless a spawn
			// has already occurred.
			_generateObjType = SyroLio.Utils.EnumUtils.Random<EObjType>();
		}
	}
}
