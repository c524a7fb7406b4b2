/*
 * Base game state that owns the decoration generators. On start it creates the
 * DecorationsGenerators registry, makes sure the stairs and handrails generators on Controller are
 * running, and begins looping ambient sounds. Generators are started through MonoCommand.ExecuteOn
 * with a first spawn X position. The Register helpers also record them so that
 * DestroyAllDecorationsGenerators finishes them on release.
 */
using System.Collections.Generic;
using Courage.Enums.Game;
using Courage.Sound.SoundManagers.GlobalSoundManager;
using Courage.UI.Game.DecorationsGenerator.Commands;
using Courage.UI.Game.DecorationsGenerator.Commands.AllWorldsDecorations;
using DG.Tweening;
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.States {
	public class DecorationsGenerationState : GameStateCommand<DecorationsGenerationState.ParamsClass, object> {
		public class ParamsClass {
			public readonly bool GenerateDecorationsFromLeftCameraEdge;

			public ParamsClass(bool generateDecorationsFromLeftCameraEdge) {
				GenerateDecorationsFromLeftCameraEdge = generateDecorationsFromLeftCameraEdge;
			}
		}


		protected List<GameGenerateDecorativeCSpriteObjectsCommand> DecorationsGenerators;
		/// <summary>
		/// With GenerateDecorationsFromLeftCameraEdge false, spawning begins at the right bound
		/// (camera xMax or the farthest wallpaper's xMax). With it true, spawning begins at the
		/// camera's left edge, so the visible screen is filled too.
		/// </summary>
		protected float FirstSpawnXPosForDecorations => (!Params.GenerateDecorationsFromLeftCameraEdge) ? View.MainCameraXMaxOrFarestWallpaperXMax : View.MainCameraRect.xMin;
		

		protected override void OnStart(object[] args) {
			base.OnStart(args);

			DecorationsGenerators = new List<GameGenerateDecorativeCSpriteObjectsCommand>();

			// Stairs and handrails are stored on Controller and replaced only when they are
			// missing or stopped. They are not registered here, so releasing this state leaves
			// them running.
			if (Controller.GameGenerateStairsCommand == null || !Controller.GameGenerateStairsCommand.IsRunning) {
				Controller.GameGenerateStairsCommand = CreateAndStartNewDecorationsGenerator<GameGenerateStairsCommand>();
			}
			if (Controller.GameGenerateHandrailsCommand == null || !Controller.GameGenerateHandrailsCommand.IsRunning) {
				Controller.GameGenerateHandrailsCommand = CreateAndStartNewDecorationsGenerator<GameGenerateHandrailsCommand>();
			}

			PlayGoblinsChantingSoundRepeatedly();
			// The bubbles loop is started only in the Fish world; the chanting loop runs in every
			// world.
			if (Model.CurrentWorldType == EWorldType.Fish) {
				PlayFishBubblesSoundRepeatedly();
			}
		}

		protected override void OnReleaseResources() {
			base.OnReleaseResources();

			// Finishes every registered generator and clears the list; derived classes must finish
			// any generators they created without registering.
			DestroyAllDecorationsGenerators();
		}


		/// <summary>
		/// Use the Register overloads when this state should finish the generator on release. The
		/// Create overloads leave ownership with the caller.
		/// </summary>
		protected TCommand RegisterAndStartNewDecorationsGenerator<TCommand>() where TCommand : GameGenerateDecorativeCSpriteObjectsCommand, new() {
			TCommand newGenerator = CreateAndStartNewDecorationsGenerator<TCommand>();
			DecorationsGenerators.Add(newGenerator);
			return newGenerator;
		}

		protected TCommand RegisterAndStartNewDecorationsGenerator<TCommand>(float firstSpawnXPos) where TCommand : GameGenerateDecorativeCSpriteObjectsCommand, new() {
			TCommand newGenerator = CreateAndStartNewDecorationsGenerator<TCommand>(firstSpawnXPos);
			DecorationsGenerators.Add(newGenerator);
			return newGenerator;
		}

		protected TCommand CreateAndStartNewDecorationsGenerator<TCommand>() where TCommand : GameGenerateDecorativeCSpriteObjectsCommand, new() {
			return CreateAndStartNewDecorationsGenerator<TCommand>(FirstSpawnXPosForDecorations);
		}
		
		/// <summary>
		/// All overloads end here and build the base ParamsClass from the given X.
		/// </summary>
		protected TCommand CreateAndStartNewDecorationsGenerator<TCommand>(float firstSpawnXPos) where TCommand : GameGenerateDecorativeCSpriteObjectsCommand, new() {
			return MonoCommand.ExecuteOn<TCommand>(gameObject, new GameGenerateDecorativeCSpriteObjectsCommand.ParamsClass(firstSpawnXPos));
		}

		/// <summary>
		/// Each non-null generator is finished once all its spawned objects are destroyed, and the
		/// list is then emptied for reuse.
		/// </summary>
		protected void DestroyAllDecorationsGenerators() {
			foreach (var generatorCommand in DecorationsGenerators) {
				if (generatorCommand != null) {
					generatorCommand.FinishCommandOnAllObjsDestroyed();
				}
			}
			DecorationsGenerators.Clear();
		}


		#region Sounds
		/// <summary>
		/// Schedules itself again after a random 5 to 10 seconds while IsRunning. The first
		/// callback after the state stops plays nothing and ends the chain, so the loop can outlive
		/// the state by up to one delay.
		/// </summary>
		void PlayFishBubblesSoundRepeatedly() {
			DOVirtual.DelayedCall(Random.Range(5f, 10f), () => {
				if (IsRunning) {
					MonoSingleton<GlobalSoundManager>.Instance.FishBubbles.Play();
					PlayFishBubblesSoundRepeatedly();
				}
			});
		}

		void PlayGoblinsChantingSoundRepeatedly() {
			DOVirtual.DelayedCall(Random.Range(25f, 60f), () => {
				if (IsRunning) {
					// Kills any running tween on the source before fading it back to
					// GoblinsChantingDefaultVolume over 0.3 s. The sound then replays every 25 to
					// 60 seconds while the state runs.
					MonoSingleton<GlobalSoundManager>.Instance.GoblinsChanting.DOKill();
					MonoSingleton<GlobalSoundManager>.Instance.GoblinsChanting.DOFade(MonoSingleton<GlobalSoundManager>.Instance.GoblinsChantingDefaultVolume, 0.3f);
					MonoSingleton<GlobalSoundManager>.Instance.GoblinsChanting.Play();
					PlayGoblinsChantingSoundRepeatedly();
				}
			});
		}
		#endregion
	}
}
