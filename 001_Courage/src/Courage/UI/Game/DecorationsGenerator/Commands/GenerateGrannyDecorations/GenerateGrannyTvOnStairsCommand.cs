/*
 * Spawns TV sets on the stairs. They have a fixed Y of 0.18, sit 0.01 below the Handrails depth
 * marker and are spaced 2 to 10 units apart. Unlike the other generators here, it does no parallax
 * registration and no random tilt or scaling.
 */
using System;
using Courage.Enums.Game.WorldDecorations;
using Courage.UI.Game.Factories;
using SyroLio.Core;
using UnityEngine;
using UnityEngine.Events;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateGrannyDecorations
{
	public class GenerateGrannyTvOnStairsCommand : GameGenerateDecorativeCSpriteObjectsCommand
	{
		public GenerateGrannyTvOnStairsCommand()
		{
		}

		protected override Courage.UI.Components.CSprite InstantiateNewObj()
		{
            Courage.UI.Components.CSprite obj = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.GrannyTv);
			// 0.01 below the Handrails marker's z.
			obj.transform.SetPosZ(View.Depths2DContainer.Handrails.position.z - 0.01f);

			return obj;
		}

        protected override float NextObjXOffset
        { 
            get {
                // Gaps of 2 to 10 units.
                return UnityEngine.Random.Range(2.0f, 10.0f);
            }
        }

        protected override bool SpawnYPosByPercentagedDistance
        {
            get {
                // Turned off, so the base does not treat the values below as a percentaged
                // distance.
                return false;
            }
        }

        protected override float TopPointOfSpawningRange
        {
            get {
                // Top and bottom are both 0.18, so every TV gets the same Y.
                return 0.18f;
            }
        }

        protected override float BotPointOfSpawningRange
        {
            get {
                return 0.18f;
            }
        }
    }
}
