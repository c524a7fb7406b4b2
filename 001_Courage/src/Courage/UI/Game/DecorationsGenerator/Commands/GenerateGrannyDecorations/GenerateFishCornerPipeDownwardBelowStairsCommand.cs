/*
 * Spawns hospital corner pipes below the stairs, through a generator that fills an area past the
 * camera's right edge. Each pipe is rotated, scaled and given a random depth between the nearest
 * and farthest drop-counter edges. It then gets its rats and joins XY parallax. The command itself
 * is registered for horizontal parallax at the midpoint of those edges for its lifetime.
 * DestroyObj removes a pipe from parallax before destroying it.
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

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateGrannyDecorations
{
	public class GenerateFishCornerPipeDownwardBelowStairsCommand : GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<CornerPipeController>
	{
		protected override void OnAwake(System.Object[] args)
		{
			base.OnAwake(args);
			
			// Lerp with t = 0.5 gives the midpoint of the two edges, for example z 4 between 2 and
			// 6.
			View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this, Mathf.Lerp(View.Depths2DContainer.HospitalNearestDropCountersEdge.position.z, View.Depths2DContainer.HospitalFarestDropCountersEdge.position.z, .5f));
		}
		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();
			
			View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
		}
		protected override CornerPipeController InstantiateNewObj()
		{
			var obj = Singleton<WorldAttributesFactory>.Instance.CreateHospitalCornerPipeDecoration(3);
			// The range -90 to 20 degrees is lopsided, so most pipes tilt clockwise.
			obj.transform.Rotate(0, 0, Random.Range(-90f, 20f));
			obj.transform.localScale *= Random.Range(0.85f, 1.25f);
			obj.transform.SetPosZ(Random.Range(View.Depths2DContainer.HospitalNearestDropCountersEdge.position.z, View.Depths2DContainer.HospitalFarestDropCountersEdge.position.z));
			// Rats are created after the pipe's transform is set, so they are made on the already
			// placed pipe.
			obj.CreateRats();
			View.ParallaxController.AddObjForXYParallaxing(obj.transform);
			return obj;
		}
		protected override void DestroyObj(CornerPipeController obj)
		{
			// Parallax removal comes first, while the transform is still valid.
			View.ParallaxController.RemoveObjFromXYParallaxing(obj.transform);
			UnityEngine.Object.Destroy(obj.gameObject);
		}	
	    
		protected override float NextObjXOffset					=> Random.Range(0.7f, 3f);
		/// <summary>
		/// Pipes spawn in a high band from 0.8 to 0.9, spaced 0.7 to 3 apart.
		/// </summary>
		protected override float TopPointOfSpawningRange		=> .9f;
		protected override float BotPointOfSpawningRange		=> .8f;
	}
}
