/*
 * Produces fog below the stairs from the GenerateTumanCommand base. Each fog lives 7.5 to 8.5
 * seconds, and a new fog starts every 3 seconds. Unlike the other fog variants it does not follow
 * the camera mount: it is placed once relative to it and then moved by X parallax. It is removed
 * from parallax just before the base returns it to the factory.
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
	public class GenerateGrannyTuman4BelowStairsCommand : GenerateTumanCommand
	{
		public GenerateGrannyTuman4BelowStairsCommand()
		{
		}

		protected override float GeneratedTumanLifeTime
		{
			get {
				// With a fixed 3 second spacing, about two or three fogs from this generator are
				// alive at once.
				return UnityEngine.Random.Range(7.5f, 8.5f);
			}
		}

		protected override float NextTumanGenerationDelay
		{
			get {
				// Both bounds are 3, so the delay is always 3 seconds and does not depend on the
				// lifetime, unlike the base default.
				return UnityEngine.Random.Range(3.0f, 3.0f);
			}
		}

		protected override void SetCustomTumanObjAssembly(CSprite obj, float lifeTime)
		{
            // The X offset is 0.7 plus a value from -0.3 to 0.8, so it falls between 0.4 and 1.5;
            // fog sits 1.4 below the camera mount.
            obj.transform.position = Controller.Girl.View.CameraMount.position + new Vector3(0.7f + UnityEngine.Random.Range(-0.3f, 0.8f), -1.4f, 0.0f);
            obj.transform.localScale *= UnityEngine.Random.Range(0.6f, 0.8f);
            // Depth is 2 to 3 units below the Girl marker's z.
            obj.transform.SetPosZ(View.Depths2DContainer.Girl.position.z - UnityEngine.Random.Range(2.0f, 3.0f));

			// No follow command is attached, so the base's OnTumanLifeFinished finds none to
			// terminate for these fogs.
			var behaviourCommand = MonoCommand.ExecuteOn<GrannyTumanBehaviourCommand>(obj.gameObject, new object[] { new GrannyTumanBehaviourCommand.ParamsClass(obj.SpriteRenderer, 0.3f, 0.6f, 15.0f, 20.0f, 0.04f, 0.07f, 3.0f, 6.0f, true, lifeTime, true, 3.0f, 3.0f) });

			behaviourCommand.AsyncToken.AddResponder(new Responder<StateCommand>(OnTumanLifeFinished));

			// Parallax is what moves these fogs, and OnBeforeObjDestroy removes them again.
			View.ParallaxController.AddObjForXParallaxing(obj.transform);
		}

		protected override void OnBeforeObjDestroy(CSprite obj)
		{
			// The base calls this after dropping the sprite from its list and before returning it
			// to the factory.
			base.OnBeforeObjDestroy(obj);

			View.ParallaxController.RemoveObjFromXParallaxing(obj.transform);
		}
	}
}
