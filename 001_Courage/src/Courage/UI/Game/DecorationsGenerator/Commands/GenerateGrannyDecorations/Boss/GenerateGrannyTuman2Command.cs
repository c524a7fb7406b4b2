/*
 * Produces fog sprites from the GenerateTumanCommand base that live 7 to 12 seconds each. Each fog
 * starts 0.48 right of and 0.45 below the camera mount, at a z just beyond the Bosses marker. It
 * is kept following the camera mount while a GrannyTumanBehaviourCommand animates it. When that
 * behaviour's token responds, the base tears the fog down.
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
	public class GenerateGrannyTuman2Command : GenerateTumanCommand
	{
		public GenerateGrannyTuman2Command()
		{
		}

		protected override float GeneratedTumanLifeTime
		{
			get {
				// The base reads this once per fog and, by default, starts the next fog 3 seconds
				// before this one's life ends.
				return UnityEngine.Random.Range(7.0f, 12.0f);
			}
		}

		protected override void SetCustomTumanObjAssembly(CSprite obj, float lifeTime)
		{
            obj.transform.position = Controller.Girl.View.CameraMount.position + new Vector3(0.48f, -0.45f, 0.0f);
            obj.transform.localScale *= UnityEngine.Random.Range(0.85f, 1.09f);
            // z is 0.01 above the Bosses marker's z, while the first fog variant uses 0.05 below
            // it, so the two fogs sit on opposite sides of that marker.
            obj.transform.SetPosZ(View.Depths2DContainer.Bosses.position.z + 0.01f);

			MonoCommand.ExecuteOn<ChangeTargetPositionRelativelyToReferenceCommand>(obj.gameObject, new object[] { new ChangeTargetPositionRelativelyToReferenceCommand.ParamsClass(obj.gameObject, Controller.Girl.View.CameraMount.gameObject, true, true, true) });
            // lifeTime is passed on so the animation lasts as long as the base assumed when it
            // scheduled the next fog.
            var behaviourCommand = MonoCommand.ExecuteOn<GrannyTumanBehaviourCommand>(obj.gameObject, new object[] { new GrannyTumanBehaviourCommand.ParamsClass(obj.SpriteRenderer, 0.3f, 0.7f, 10.0f, 14.0f, 0.04f, 0.2f, 3.0f, 6.0f, true, lifeTime, true, 3.0f, 3.0f) });

			// The base's OnTumanLifeFinished ends the follow command and returns the sprite to the
			// factory.
			behaviourCommand.AsyncToken.AddResponder(new Responder<StateCommand>(OnTumanLifeFinished));
		}
	}
}
