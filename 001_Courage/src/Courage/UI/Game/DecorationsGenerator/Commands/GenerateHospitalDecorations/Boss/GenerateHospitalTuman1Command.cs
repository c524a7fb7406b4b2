/*
 * Creates HospitalTuman sprites through the GenerateTumanCommand base, with a lifetime drawn from
 * 7 to 12 s. SetCustomTumanObjAssembly places each sprite relative to the camera mount, just off
 * the Bosses depth, and scales it slightly. It then makes the sprite follow the camera mount on
 * both axes and starts a drifting behaviour command. The base's OnTumanLifeFinished handler
 * receives that command's completion.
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

	public class GenerateHospitalTuman1Command : GenerateTumanCommand
	{
		public GenerateHospitalTuman1Command() : base()
		{
		}

		protected override float GeneratedTumanLifeTime => Random.Range(7.0f, 12.0f);

		protected override CSprite GetNewTumanCSpriteObj()
		{
			return WorldAttributesFactory.Instance.CreateDecoration(Enums.Game.WorldDecorations.EWorldAttributeType.HospitalTuman);
		}
		protected override void SetCustomTumanObjAssembly(CSprite obj, float lifeTime)
		{
			// Offset from the camera mount by 0.48 right and 0.70 down. This z is overwritten on
			// the next-but-one line.
			obj.transform.transform.position = Controller.Girl.View.CameraMount.position + new Vector3(0.48f, -0.70f, 0f);
			// Multiplies the current scale, so a factor of 0.85 to 1.09 shrinks or slightly
			// enlarges it.
			obj.transform.transform.localScale *= Random.Range(0.85f, 1.09f);
			// Must come after the position assignment, which would otherwise replace this z with
			// the camera mount's.
			obj.transform.SetPosZ(View.Depths2DContainer.Bosses.position.z - 0.05f);

			// Follows the camera mount on X as well as Y, which is why this generator does not
			// register the sprite for X parallaxing.
			MonoCommand.ExecuteOn<ChangeTargetPositionRelativelyToReferenceCommand>(obj.gameObject, new[] {
				new ChangeTargetPositionRelativelyToReferenceCommand.ParamsClass(
					obj.gameObject,
					Controller.Girl.View.CameraMount.gameObject,
					trackX: true,
					trackY: true)}
			);
			// The responder passes the behaviour command's completion to the base's
			// OnTumanLifeFinished handler.
			MonoCommand.ExecuteOn<GrannyTumanBehaviourCommand>(obj.gameObject, new[] {
				new GrannyTumanBehaviourCommand.ParamsClass(
					obj.SpriteRenderer,
					deltaXRandFrom: 0.5f,
					deltaXRandTo: 1.00f,
					deltaXAnimDurationRandFrom: 10.0f,
					deltaXAnimDurationRandTo: 14.00f,
					deltaYRandFrom: 0.04f,
					deltaYRandTo: 0.13f,
					deltaYAnimDurationRandFrom: 3.0f,
					deltaYAnimDurationRandTo: 6.0f,
					isSetRandDeltasFromStart: true,
					lifeTime: lifeTime)}
			)
			.AsyncToken.AddResponder(new Responder<StateCommand>(OnTumanLifeFinished));
		}
	}
}
