/*
 * Spawns enlarged Cogwheel2 sprites below the stairs. Each one is randomly rotated, scaled 2 to
 * 2.7 times and set at a random depth between the hospital's nearest and farthest drop-counter
 * edges. The command is registered for horizontal parallax at the midpoint of those edges from
 * OnAwake until OnReleaseResources. Each sprite is added to XY parallax when created and removed
 * in DestroyObj.
 */
using Courage.UI.Components;
using Courage.Enums.Game.WorldDecorations;
using Courage.UI.Game.Factories;
using SyroLio.Core;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateGrannyDecorations
{
	public class GenerateFishCogwheel2BelowStairsCommand : GameGenerateDecorativeCSpriteObjectsCommand
	{
		protected override void OnAwake(System.Object[] args)
		{
			base.OnAwake(args);
			
			// With t = 0.5, Lerp gives the midpoint of the two edges: z 2 and 6 give 4.
			View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this, Mathf.Lerp(View.Depths2DContainer.HospitalNearestDropCountersEdge.position.z, View.Depths2DContainer.HospitalFarestDropCountersEdge.position.z, .5f));
		}
		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();
			
			View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
		}
		protected override CSprite InstantiateNewObj()
		{
			var obj = Singleton<WorldAttributesFactory>.Instance.CreateDecoration(EWorldAttributeType.Cogwheel2);
			// Rotation spans -90 to 90 degrees around z, so every tilt within a half turn is
			// possible.
			obj.transform.Rotate(0, 0, Random.Range(-90f, 90f));
			obj.transform.localScale *= Random.Range(2f, 2.7f);
			obj.transform.SetPosZ(Random.Range(View.Depths2DContainer.HospitalNearestDropCountersEdge.position.z, View.Depths2DContainer.HospitalFarestDropCountersEdge.position.z));
			View.ParallaxController.AddObjForXYParallaxing(obj.transform);
			return obj;
		}
		protected override void DestroyObj(CSprite obj)
		{
			// Base removal runs before the transform is taken out of XY parallax.
			base.DestroyObj(obj);
			
			View.ParallaxController.RemoveObjFromXYParallaxing(obj.transform);
		}
	    
		protected override float NextObjXOffset				=> Random.Range(1.5f, 4f);
		/// <summary>
		/// The band from -0.220 to -0.215 keeps cogwheels at nearly the same height. They are
		/// spaced 1.5 to 4 apart.
		/// </summary>
		protected override float TopPointOfSpawningRange	=> -.215f;
		protected override float BotPointOfSpawningRange	=> -.220f;
	}
}
