/*
 * Supplies Cogwheel2 sprites to a generic CSprite spawner. Each one sits 0.01 off the handrails'
 * depth, spaced 0.2 to 1 apart.
 */
using Courage.UI.Components;
using Courage.Enums.Game.WorldDecorations;
using Courage.UI.Game.Factories;
using SyroLio.Core;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateFishDecorations
{
	public class GenerateFishCogwheel2OnStairsCommand : GameGenerateDecorativeCSpriteObjectsCommand
	{
		protected override CSprite InstantiateNewObj()
		{
			var obj = Singleton<WorldAttributesFactory>.Instance.CreateDecoration(EWorldAttributeType.Cogwheel2);
			obj.transform.SetPosZ(View.Depths2DContainer.Handrails.position.z - 0.01f);
			return obj;
		}
	    
		protected override float NextObjXOffset						=> Random.Range(0.2f, 1f); 
		/// <summary>
		/// Both bounds are 0.13, so the spawn height is a single fixed value.
		/// </summary>
		protected override bool SpawnYPosByPercentagedDistance		=> false;
		protected override float TopPointOfSpawningRange			=> 0.13f;
		protected override float BotPointOfSpawningRange			=> 0.13f;
	}
}
