/*
 * Supplies skull sprites to a generic CSprite spawner. Each skull comes from the factory, is
 * randomly mirrored and sits at a fixed depth offset from the handrails.
 */
using Courage.UI.Components;
using Courage.Enums.Game.WorldDecorations;
using Courage.UI.Game.Factories;
using SyroLio.Core;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateFishDecorations
{
	public class GenerateFishChildsSkullOnStairsCommand : GameGenerateDecorativeCSpriteObjectsCommand
	{
		public GenerateFishChildsSkullOnStairsCommand					(){}



		protected override CSprite InstantiateNewObj()
		{
			var obj = Singleton<WorldAttributesFactory>.Instance.CreateDecoration(EWorldAttributeType.ChildsSkull);
			// Integer Random.Range(0, 2) yields 0 or 1, so about half the skulls are flipped.
			obj.SpriteRenderer.flipX = Random.Range(0, 2) == 0;	
			obj.transform.SetPosZ(View.Depths2DContainer.Handrails.position.z - 0.01f);
			return obj;
		}
	    
		protected override float NextObjXOffset						=> Random.Range(0.05f, 1f); 
		protected override bool SpawnYPosByPercentagedDistance		=> false;
		/// <summary>
		/// Top and bottom are both 0.13, so every skull spawns at one height.
		/// </summary>
		protected override float TopPointOfSpawningRange			=> 0.13f;
		protected override float BotPointOfSpawningRange			=> 0.13f;
	}
}
