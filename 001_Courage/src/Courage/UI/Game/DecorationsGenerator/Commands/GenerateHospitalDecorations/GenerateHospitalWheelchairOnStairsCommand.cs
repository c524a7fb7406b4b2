/*
 * Places upright, unscaled Wheelchair decorations at Handrails z minus 0.01 and a fixed height of
 * 0.29, spaced a constant 1.0 apart. It registers nothing with the parallax controller and leaves
 * destruction to the base class.
 */
using Courage.Enums.Game.WorldDecorations;
using Courage.UI.Game.Factories;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateHospitalDecorations
{
	using Components = Courage.UI.Components;
	public class GenerateHospitalWheelchairOnStairsCommand : GameGenerateDecorativeCSpriteObjectsCommand
	{
		public GenerateHospitalWheelchairOnStairsCommand() :
			base()
		{
		}


		protected override Components.CSprite InstantiateNewObj()
		{
			Components.CSprite wheelchair = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.Wheelchair);
			MGTransformUtils.SetPosZ(wheelchair.transform, View.Depths2DContainer.Handrails.position.z - 0.01f);

			return wheelchair;
		}


		protected override float NextObjXOffset
		{
			get
			{
				// Random.Range(1.0f, 1.0f) always returns 1.0, so the spacing never varies.
				return Random.Range(1.0f, 1.0f);
			}
		}
		protected override bool SpawnYPosByPercentagedDistance
		{
			get
			{
				return false;
			}
		}
		protected override float TopPointOfSpawningRange
		{
			get
			{
				// Top and bottom are both 0.29, so every chair spawns at the same height.
				return 0.29f;
			}
		}
		protected override float BotPointOfSpawningRange
		{
			get
			{
				return 0.29f;
			}
		}
	}
}
