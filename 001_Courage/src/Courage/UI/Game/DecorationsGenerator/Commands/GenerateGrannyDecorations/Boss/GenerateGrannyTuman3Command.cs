/*
 * Produces the largest fog variant from the GenerateTumanCommand base, each fog living 7 to 12
 * seconds. It starts 0.48 right of and 0.1 above the camera mount, scaled 1.4 to 1.7 times, at a
 * depth halfway between the GrannyKusokA and GrannyKusokB markers. It is made to follow the camera
 * mount and is animated by a GrannyTumanBehaviourCommand, whose completion lets the base remove
 * the sprite.
 */
using System;
using Courage.Enums.Game.WorldDecorations;
using Courage.UI.Components;
using Courage.UI.Game.Components;
using Courage.UI.Game.Factories;
using Courage.UI.IndependentCommands;
using DG.Tweening;
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateGrannyDecorations.Boss
{
	public class GenerateGrannyTuman3Command : GenerateTumanCommand
	{
		public GenerateGrannyTuman3Command()
		{
		}

		protected override float GeneratedTumanLifeTime
		{
			get {
				// With the base's default delay, a 12 second fog is followed by the next one after
				// 9 seconds.
				return UnityEngine.Random.Range(7.0f, 12.0f);
			}
		}

		protected override void SetCustomTumanObjAssembly(CSprite obj, float lifeTime)
		{
			obj.transform.position = Controller.Girl.View.CameraMount.position + new Vector3(0.48f, 0.1f, 0.0f);
            // The scale factor is larger than in the other fog variants, so these fogs come out
            // bigger.
            obj.transform.localScale *= UnityEngine.Random.Range(1.4f, 1.7f);
            // A factor of 0.5 gives the midpoint; for example, markers at z 4 and z 6 give 5.
            obj.transform.SetPosZ(Mathf.Lerp(View.Depths2DContainer.GrannyKusokA.position.z, View.Depths2DContainer.GrannyKusokB.position.z, 0.5f));

			MonoCommand.ExecuteOn<ChangeTargetPositionRelativelyToReferenceCommand>(obj.gameObject, new object[] { new ChangeTargetPositionRelativelyToReferenceCommand.ParamsClass(obj.gameObject, Controller.Girl.View.CameraMount.gameObject, true, true, true) });
			// lifeTime from the base is passed on, so fade-out timing and the next spawn stay in
			// step.
			var behaviourCommand = MonoCommand.ExecuteOn<GrannyTumanBehaviourCommand>(obj.gameObject, new object[] { new GrannyTumanBehaviourCommand.ParamsClass(obj.SpriteRenderer, 0.7f, 1.4f, 15.0f, 20.0f, 0.04f, 0.2f, 3.0f, 6.0f, true, lifeTime, true, 3.0f, 3.0f) });

			// On completion the base terminates the follow command and gives the sprite back to
			// the factory.
			behaviourCommand.AsyncToken.AddResponder(new Responder<StateCommand>(OnTumanLifeFinished));
		}
	}
}
