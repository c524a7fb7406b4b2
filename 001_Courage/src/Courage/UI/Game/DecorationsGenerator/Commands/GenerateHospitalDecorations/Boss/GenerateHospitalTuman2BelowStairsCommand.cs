/*
 * Creates HospitalTuman sprites below the girl through the GenerateTumanCommand base. Lifetimes
 * run from 7.5 to 8.5 s, and a new one is generated every 3 s. Each sprite is placed relative to
 * the camera mount once, set 2 to 3 units off the Girl depth and given a slow drifting behaviour.
 * X parallaxing moves it instead of a camera follow command. OnBeforeObjDestroy removes it from
 * parallaxing before the base destroys it.
 */
using Courage.UI.Game.Factories;
using SyroLio.Core;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateHospitalDecorations.Boss
{
	using Courage.UI.Components;
	using Courage.UI.Game.Components;
	using Courage.UI.Game.DecorationsGenerator.Commands.GenerateGrannyDecorations.Boss;
	using Courage.UI.IndependentCommands;
	using UnityEngine;

	public class GenerateHospitalTuman2BelowStairsCommand : GenerateTumanCommand
	{
		public GenerateHospitalTuman2BelowStairsCommand() : base()
		{
		}

		protected override float GeneratedTumanLifeTime => Random.Range(7.50f, 8.50f);
		/// <summary>
		/// Both bounds are 3.0, so the delay is 3 s every time.
		/// </summary>
		protected override float NextTumanGenerationDelay => Random.Range(3.0f, 3.0f);

		protected override CSprite GetNewTumanCSpriteObj()
		{
			return WorldAttributesFactory.Instance.CreateDecoration(Enums.Game.WorldDecorations.EWorldAttributeType.HospitalTuman);
		}
		protected override void SetCustomTumanObjAssembly(CSprite obj, float lifeTime)
		{
			// X offset is 0.7 plus -0.3..0.8, so 0.4 to 1.5 right of the camera mount; Y is fixed
			// 1.40 below it.
			obj.transform.transform.position = Controller.Girl.View.CameraMount.position + new Vector3(0.7f + Random.Range(-0.3f, 0.8f), -1.40f, 0.0f);
			obj.transform.transform.localScale *= Random.Range(0.6f, 0.8f);
			// Girl z minus 2 to 3; with the Girl layer at z=10 the sprite lands between 7 and 8.
			obj.transform.SetPosZ(View.Depths2DContainer.Girl.position.z - Random.Range(2f, 3f));

			// A smaller, slower sideways drift than the first fog: 0.3 to 0.6 over 15 to 20 s.
			MonoCommand.ExecuteOn<GrannyTumanBehaviourCommand>(obj.gameObject, new[] {
				new GrannyTumanBehaviourCommand.ParamsClass(
					obj.SpriteRenderer,
					deltaXRandFrom: 0.3f,
					deltaXRandTo: 0.6f,
					deltaXAnimDurationRandFrom: 15.0f,
					deltaXAnimDurationRandTo: 20.0f,
					deltaYRandFrom: 0.04f,
					deltaYRandTo: 0.07f,
					deltaYAnimDurationRandFrom: 3.0f,
					deltaYAnimDurationRandTo: 6.0f,
					isSetRandDeltasFromStart: true,
					lifeTime: lifeTime)}
			)
			.AsyncToken.AddResponder(new Responder<StateCommand>(OnTumanLifeFinished));

			// No camera-follow command is attached, so after placement only the parallax
			// controller and the behaviour command move the sprite.
			View.ParallaxController.AddObjForXParallaxing(obj.transform);
		}
		/// <summary>
		/// Pairs with AddObjForXParallaxing in SetCustomTumanObjAssembly, so the controller does
		/// not keep a destroyed transform.
		/// </summary>
		protected override void OnBeforeObjDestroy(CSprite obj)
		{
			base.OnBeforeObjDestroy(obj);

			View.ParallaxController.RemoveObjFromXParallaxing(obj.transform);
		}
	}
}
