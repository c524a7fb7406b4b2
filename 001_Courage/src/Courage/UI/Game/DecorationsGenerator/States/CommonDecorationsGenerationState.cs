/*
 * Starts and later tears down the scrolling decoration generators for the current world, on top of
 * the stairs, handrails and registry set up by the base state. When the wallpaper-hole-close flag
 * is set, start-up only launches that one generator and waits for its OnWallpaperHoleCloseGenerate
 * event before starting the others; otherwise the others start at once. StartDecorationsGenerators
 * always adds the wallpaper and bloody-hand generators, then a world-specific set. Most of these
 * go into the base DecorationsGenerators list. The Fish and Puppet rect-area generators and the
 * fish bubbles command are held in this class's own fields. OnReleaseResources finishes both
 * groups.
 */
using System.Collections.Generic;
using Courage.UI.Game.Commands;
using Courage.UI.Game.DecorationsGenerator.Commands.AllWorldsDecorations;
using Courage.UI.Game.DecorationsGenerator.Commands.GenerateFishDecorations;
using Courage.UI.Game.DecorationsGenerator.Commands.GenerateFishDecorations.Boss;
using Courage.UI.Game.DecorationsGenerator.Commands.GenerateFishDecorations.Components;
using Courage.UI.Game.DecorationsGenerator.Commands.GenerateGrannyDecorations;
using Courage.UI.Game.DecorationsGenerator.Commands.GenerateHospitalDecorations;
using Courage.UI.Game.DecorationsGenerator.Commands.GeneratePuppetDecorations;
using Courage.UI.Game.DecorationsGenerator.Commands.GeneratePuppetDecorations.Components;
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.States {
	public class CommonDecorationsGenerationState : DecorationsGenerationState {
		/// <summary>
		/// Hides the base ParamsClass; the state must be started with this subclass, or the cast in
		/// Params throws InvalidCastException.
		/// </summary>
		public new class ParamsClass : DecorationsGenerationState.ParamsClass {
			/// <summary>
			/// When true, every other generator waits until the wallpaper hole has been closed.
			/// </summary>
			public readonly bool GenerateWallpaperHoleCloseDecoration;

			public ParamsClass(bool generateDecorationsFromLeftCameraEdge, bool generateWallpaperHoleCloseDecoration) : base(generateDecorationsFromLeftCameraEdge) {
				GenerateWallpaperHoleCloseDecoration = generateWallpaperHoleCloseDecoration;
			}
		}


		#region Describe Decorative Generatos
		/// <summary>
		/// Null unless GenerateWallpaperHoleCloseDecoration was set; it holds the event
		/// subscription that OnReleaseResources removes.
		/// </summary>
		GameGenerateWallpaperHoleCloseCommand gameGenerateWallpaperHoleCloseCommand;
		/// <summary>
		/// Rect-area generators created directly with MonoCommand.ExecuteOn rather than through the
		/// base registry. They are filled only for the Fish and Puppet worlds and are finished in
		/// OnReleaseResources.
		/// </summary>
		List<GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<CornerPipeController>> _generateCornerPipesCommands;
		List<GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<PipesGroupController>> _generatePipesGroupsCommands;
		List<GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<CogWheelsGroupController>> _generateCogWheelsGroupsCommands;
		List<GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<KacheliController>> _generateKacheliCommands;
		List<GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<BaloonController>> _generateBaloonsCommands;
		/// <summary>
		/// Assigned only in the Fish world; stays null otherwise.
		/// </summary>
		GenerateFishBubblesCommand _generateFishBubblesCommand;
		#endregion


		/// <summary>
		/// Casts the base Params each time it is read, so it works only when the state was started
		/// with CommonDecorationsGenerationState.ParamsClass.
		/// </summary>
		public new CommonDecorationsGenerationState.ParamsClass Params => (CommonDecorationsGenerationState.ParamsClass)base.Params;


		/// <summary>
		/// base.OnStart must run first because it creates DecorationsGenerators, which
		/// StartDecorationsGenerators adds to. The five lists must also exist before generators
		/// start and before release, whose foreach loops would throw on a null list.
		/// </summary>
		protected override void OnStart(object[] args) {
			base.OnStart(args);

			_generateCornerPipesCommands = new List<GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<CornerPipeController>>();
			_generatePipesGroupsCommands = new List<GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<PipesGroupController>>();
			_generateCogWheelsGroupsCommands = new List<GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<CogWheelsGroupController>>();
			_generateKacheliCommands = new List<GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<KacheliController>>();
			_generateBaloonsCommands = new List<GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<BaloonController>>();

			if (Params.GenerateWallpaperHoleCloseDecoration) {
				// This command is not put in DecorationsGenerators; OnReleaseResources finishes it.
				gameGenerateWallpaperHoleCloseCommand = CreateAndStartNewDecorationsGenerator<GameGenerateWallpaperHoleCloseCommand>();
				// The handler calls StartDecorationsGenerators, so the remaining decorations
				// appear only once this event fires.
				gameGenerateWallpaperHoleCloseCommand.OnWallpaperHoleCloseGenerate += OnWallpaperHoleCloseGenerated;
			}
			else {
				// Without the hole-close step, all generators start in the same frame as the
				// state.
				StartDecorationsGenerators();
			}
		}

		/// <summary>
		/// base.OnReleaseResources first finishes and clears the registered generators; the loops
		/// below handle the generators kept outside that registry.
		/// </summary>
		protected override void OnReleaseResources() {
			base.OnReleaseResources();

			// Null entries are skipped; each remaining generator finishes once all of its spawned
			// objects are destroyed.
			foreach (var genCommand in _generateCornerPipesCommands) {
				if (genCommand != null) {
					genCommand.FinishCommandOnAllObjsDestroyed();
				}
			}
			_generateCornerPipesCommands.Clear();

			foreach (var genPipesGroupCommand in _generatePipesGroupsCommands) {
				if (genPipesGroupCommand != null) {
					genPipesGroupCommand.FinishCommandOnAllObjsDestroyed();
				}
			}
			_generatePipesGroupsCommands.Clear();

			foreach (var genCogWheelsGroupCommand in _generateCogWheelsGroupsCommands) {
				if (genCogWheelsGroupCommand != null) {
					genCogWheelsGroupCommand.FinishCommandOnAllObjsDestroyed();
				}
			}
			_generateCogWheelsGroupsCommands.Clear();

			foreach (var genKacheliCommand in _generateKacheliCommands) {
				if (genKacheliCommand != null) {
					genKacheliCommand.FinishCommandOnAllObjsDestroyed();
				}
			}
			_generateKacheliCommands.Clear();

			foreach (var genBaloonCommand in _generateBaloonsCommands) {
				if (genBaloonCommand != null) {
					genBaloonCommand.FinishCommandOnAllObjsDestroyed();
				}
			}
			_generateBaloonsCommands.Clear();

			// Only non-null in the Fish world.
			if (_generateFishBubblesCommand != null) {
				_generateFishBubblesCommand.FinishCommandOnAllObjsDestroyed();
			}

			// Unsubscribing before finishing stops a later event from starting a new set of
			// generators after the state has been released.
			if (gameGenerateWallpaperHoleCloseCommand != null) {
				gameGenerateWallpaperHoleCloseCommand.OnWallpaperHoleCloseGenerate -= OnWallpaperHoleCloseGenerated;
				gameGenerateWallpaperHoleCloseCommand.FinishCommandOnAllObjsDestroyed();
			}
		}


		#region Generate Decorations
		/// <summary>
		/// Runs once the hole-close generator reports completion and continues the start-up that
		/// OnStart deferred.
		/// </summary>
		void OnWallpaperHoleCloseGenerated() {
			StartDecorationsGenerators();
		}

		/// <summary>
		/// Each call creates and starts a new full set of generators, so a second call would
		/// duplicate every decoration stream and replace _generateFishBubblesCommand.
		/// </summary>
		public void StartDecorationsGenerators() {
			RegisterAndStartNewDecorationsGenerator<GameGenerateWallpapersCommand>();
			RegisterAndStartNewDecorationsGenerator<GenerateBloodyHandsOnWallpapersCommand>();
			RegisterAndStartNewDecorationsGenerator<GenerateBloodyHandsBelowStairsCommand>();


			// There is no default case, so a world type not listed here gets only the three common
			// generators above.
			switch (Model.CurrentWorldType) {
			case Enums.Game.EWorldType.Granny:
				RegisterAndStartNewDecorationsGenerator<GenerateGrannyClocksCommand>();
				RegisterAndStartNewDecorationsGenerator<GenerateGrannyPicturesOnWallpapersCommand>();
				RegisterAndStartNewDecorationsGenerator<GenerateGrannyPicturesBelowStairsCommand>();
				RegisterAndStartNewDecorationsGenerator<GenerateGrannyTvOnStairsCommand>();
				RegisterAndStartNewDecorationsGenerator<GenerateGrannyTvBelowStairsCommand>();
				RegisterAndStartNewDecorationsGenerator<GenerateBloodyWrightingsOnWallpapersCommand>();
				RegisterAndStartNewDecorationsGenerator<GenerateBloodyWrightingsBelowStairsCommand>();
				break; 
			case Enums.Game.EWorldType.Hospital:
				RegisterAndStartNewDecorationsGenerator<GenerateHospitalDropCountersInFrontOfStairsCommand>();
				RegisterAndStartNewDecorationsGenerator<GenerateHospitalDropCountersBehindStairsCommand>();
				RegisterAndStartNewDecorationsGenerator<GenerateHospitalXPicturesOnWallpapersCommand>();
				RegisterAndStartNewDecorationsGenerator<GenerateHospitalXPicturesOnStairsCommand>();
				RegisterAndStartNewDecorationsGenerator<GenerateHospitalPosterPicturesOnWallpapersCommand>();
				RegisterAndStartNewDecorationsGenerator<GenerateHospitalPlitkaOnWallpapersCommand>();
				RegisterAndStartNewDecorationsGenerator<GenerateHospitalPlitkaOnStairsCommand>();
				RegisterAndStartNewDecorationsGenerator<GenerateHospitalWheelchairOnStairsCommand>();
				RegisterAndStartNewDecorationsGenerator<GenerateHospitalWheelchairBelowStairsCommand>();
				break; 
			case Enums.Game.EWorldType.Fish:
				// Fish world: these simple generators go into the base registry. The rect-area
				// generators below are typed by controller and go into this class's lists.
				RegisterAndStartNewDecorationsGenerator<GenerateFishChildsSkullOnStairsCommand>();
				RegisterAndStartNewDecorationsGenerator<GenerateFishChildsSkullBelowStairsCommand>();
				RegisterAndStartNewDecorationsGenerator<GenerateFishCogwheel2OnStairsCommand>();
				RegisterAndStartNewDecorationsGenerator<GenerateFishCogwheel2BelowStairsCommand>();
				// Each generator gets FirstSpawnXPosForDecorations, the same start position the
				// base helpers use, wrapped in the rect-area command's own ParamsClass.
				_generateCornerPipesCommands.Add(MonoCommand.ExecuteOn<GenerateFishCornerPipeUpwardBelowStairsCommand>(gameObject, new GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<CornerPipeController>.ParamsClass(FirstSpawnXPosForDecorations)));
				_generateCornerPipesCommands.Add(MonoCommand.ExecuteOn<GenerateFishCornerPipeDownwardBelowStairsCommand>(gameObject, new GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<CornerPipeController>.ParamsClass(FirstSpawnXPosForDecorations)));
				_generateCogWheelsGroupsCommands.Add(MonoCommand.ExecuteOn<GenerateFishCogwheelsGroupBigOnStairsCommand>(gameObject, new GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<CogWheelsGroupController>.ParamsClass(FirstSpawnXPosForDecorations)));
				_generateCogWheelsGroupsCommands.Add(MonoCommand.ExecuteOn<GenerateFishCogwheelsGroupBigBehindHandrailsCommand>(gameObject, new GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<CogWheelsGroupController>.ParamsClass(FirstSpawnXPosForDecorations)));
				_generateCogWheelsGroupsCommands.Add(MonoCommand.ExecuteOn<GenerateFishCogwheelsGroupBigOnWallpapersCommand>(gameObject, new GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<CogWheelsGroupController>.ParamsClass(FirstSpawnXPosForDecorations)));
				_generateCogWheelsGroupsCommands.Add(MonoCommand.ExecuteOn<GenerateFishCogwheelsGroupSmallOnWallpapersCommand>(gameObject, new GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<CogWheelsGroupController>.ParamsClass(FirstSpawnXPosForDecorations)));
				_generatePipesGroupsCommands.Add(MonoCommand.ExecuteOn<GenerateFishPipesGroupOnWallpapersCommand>(gameObject, new GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<PipesGroupController>.ParamsClass(FirstSpawnXPosForDecorations)));
				_generatePipesGroupsCommands.Add(MonoCommand.ExecuteOn<GenerateFishPipesGroupBelowStairsCommand>(gameObject, new GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<PipesGroupController>.ParamsClass(FirstSpawnXPosForDecorations)));


				// Started without params, unlike the other generators in this method.
				_generateFishBubblesCommand = MonoCommand.ExecuteOn<GenerateFishBubblesCommand>(gameObject);
				break;
			// Puppet world: nine registered generators plus swings and balloons kept in this
			// class's typed lists.
			case Enums.Game.EWorldType.Puppet:
				RegisterAndStartNewDecorationsGenerator<GeneratePuppetStairsDecalsOnStairsCommand>();
				RegisterAndStartNewDecorationsGenerator<GeneratePuppetKeglaOnStairsCommand>();
				RegisterAndStartNewDecorationsGenerator<GeneratePuppetKeglaBelowStairsCommand>();
				RegisterAndStartNewDecorationsGenerator<GeneratePuppetCurtainsInFrontOfWallpapersCommand>();
				RegisterAndStartNewDecorationsGenerator<GeneratePuppetFlazhkiInFrontCommand>();
				RegisterAndStartNewDecorationsGenerator<GeneratePuppetFlazhkiOnWallpapersCommand>();
				RegisterAndStartNewDecorationsGenerator<GeneratePuppetFrontalRopeLaddersCommand>();
				RegisterAndStartNewDecorationsGenerator<GeneratePuppetBallsOnStairsCommand>();
				RegisterAndStartNewDecorationsGenerator<GeneratePuppetBallsBelowStairsCommand>();
				// Registered in _generateKacheliCommands so that OnReleaseResources finishes it.
				_generateKacheliCommands.Add(MonoCommand.ExecuteOn<GeneratePuppetKacheliInFrontOfWallpapersCommand>(gameObject,
					new GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<KacheliController>.ParamsClass(FirstSpawnXPosForDecorations)));
				_generateBaloonsCommands.Add(MonoCommand.ExecuteOn<GeneratePuppetBaloonsCommand>(gameObject,
					new GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<BaloonController>.ParamsClass(FirstSpawnXPosForDecorations)));
				break;
			}
		}
		#endregion
	}
}
