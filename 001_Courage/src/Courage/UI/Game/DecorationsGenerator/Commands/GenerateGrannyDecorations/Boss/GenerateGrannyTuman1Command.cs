/*
 * Produces fog sprites from the GenerateTumanCommand base that live 7 to 12 seconds each. Each fog
 * is placed just right of and below the camera mount, slightly nearer than the Bosses depth
 * marker. It is kept following the camera mount while a GrannyTumanBehaviourCommand animates it,
 * and when that behaviour ends the base removes the sprite.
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
	public class GenerateGrannyTuman1Command : GenerateTumanCommand
	{
		public GenerateGrannyTuman1Command()
		{
		}

		protected override float GeneratedTumanLifeTime
		{
			get {
				// The base reads this once per fog; with the default delay the next fog comes 3
				// seconds before this one's life ends.
				return UnityEngine.Random.Range(7.0f, 12.0f);
			}
		}

		protected override void SetCustomTumanObjAssembly(CSprite obj, float lifeTime)
		{
			// Offset from the camera mount: 0.48 right, 0.7 down.
			obj.transform.position = Controller.Girl.View.CameraMount.position + new Vector3(0.48f, -0.7f, 0.0f);
            obj.transform.localScale *= UnityEngine.Random.Range(0.85f, 1.09f);
            // z is set to 0.05 below the Bosses marker's z, overriding the z copied from the
            // camera mount above.
            obj.transform.SetPosZ(View.Depths2DContainer.Bosses.position.z - 0.05f);

			MonoCommand.ExecuteOn<ChangeTargetPositionRelativelyToReferenceCommand>(obj.gameObject, new object[] { new ChangeTargetPositionRelativelyToReferenceCommand.ParamsClass(obj.gameObject, Controller.Girl.View.CameraMount.gameObject, true, true, true) });
            // lifeTime is the same value the base used to schedule the next fog, so this
            // behaviour's length matches that schedule.
            var behaviourCommand = MonoCommand.ExecuteOn<GrannyTumanBehaviourCommand>(obj.gameObject, new object[] { new GrannyTumanBehaviourCommand.ParamsClass(obj.SpriteRenderer, 0.5f, 1.0f, 10.0f, 14.0f, 0.04f, 0.13f, 3.0f, 6.0f, true, lifeTime, true, 3.0f, 3.0f) });

			// When the behaviour's token responds, the base stops the follow command, drops the
			// sprite from its list and returns it to the factory.
			behaviourCommand.AsyncToken.AddResponder(new Responder<StateCommand>(OnTumanLifeFinished));
		}

	}
}
