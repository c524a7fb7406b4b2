/*
 * Spawns enlarged child skull sprites below the stairs. Each skull is randomly mirrored, scaled 2
 * to 3 times and given a random depth between the hospital's nearest and farthest drop-counter
 * edges. The command registers itself for horizontal parallax at the midpoint of those edges for
 * its lifetime. Each skull is added to XY parallax when made and removed from it in DestroyObj.
 */
using Courage.UI.Components;
using Courage.Enums.Game.WorldDecorations;
using Courage.UI.Game.Factories;
using SyroLio.Core;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateGrannyDecorations
{
	public class GenerateFishChildsSkullBelowStairsCommand : GameGenerateDecorativeCSpriteObjectsCommand
	{
		public GenerateFishChildsSkullBelowStairsCommand					(){}



		protected override void OnAwake(System.Object[] args)
		{
			base.OnAwake(args);
			
			// Mathf.Lerp with t = 0.5 gives the midpoint: edges at z 2 and 6 register the command
			// at z 4.
			View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this, Mathf.Lerp(View.Depths2DContainer.HospitalNearestDropCountersEdge.position.z, View.Depths2DContainer.HospitalFarestDropCountersEdge.position.z, .5f));
		}
		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();
			
			View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
		}
		protected override CSprite InstantiateNewObj()
		{
			var obj = Singleton<WorldAttributesFactory>.Instance.CreateDecoration(EWorldAttributeType.ChildsSkull);
			// Integer Random.Range(0, 2) yields 0 or 1, so about half the skulls are mirrored.
			obj.SpriteRenderer.flipX = Random.Range(0, 2) == 0;	
			obj.transform.localScale *= Random.Range(2f, 3f);
			obj.transform.SetPosZ(Random.Range(View.Depths2DContainer.HospitalNearestDropCountersEdge.position.z, View.Depths2DContainer.HospitalFarestDropCountersEdge.position.z));
			View.ParallaxController.AddObjForXYParallaxing(obj.transform);
			return obj;
		}
		protected override void DestroyObj(CSprite obj)
		{
			// The base CSprite removal runs first, then the transform leaves XY parallax.
			base.DestroyObj(obj);
			
			View.ParallaxController.RemoveObjFromXYParallaxing(obj.transform);
		}
	    
		protected override float NextObjXOffset				=> Random.Range(1.5f, 4f);
		/// <summary>
		/// The narrow band from -0.230 to -0.217 keeps skulls at almost one height. The 1.5 to 4
		/// spacing keeps them sparse.
		/// </summary>
		protected override float TopPointOfSpawningRange	=> -.217f;
		protected override float BotPointOfSpawningRange	=> -.230f;
	}
}
