/*
 * Sets up the scenery for a boss phase. Once the state starts, a coroutine picks the current world
 * type and starts that world's decoration generator commands and one-off decoration objects, one
 * step per frame. Commands started through the inherited helpers are left to the base state.
 * Commands created directly with MonoCommand.ExecuteOn, and the GameObjects built by
 * WorldAttributesFactory, are kept in fields of this class. OnStart must run before
 * OnReleaseResources, because it creates the lists that the coroutine fills and that release
 * walks. On release, each kept command gets FinishCommandOnAllObjsDestroyed, and the kept
 * GameObjects are destroyed after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using Courage.Enums.Game;
using Courage.Enums.Game.WorldDecorations;
using Courage.UI.Game.Commands;
using Courage.UI.Game.DecorationsGenerator.Commands.AllWorldsDecorations;
using Courage.UI.Game.DecorationsGenerator.Commands.GenerateFishDecorations;
using Courage.UI.Game.DecorationsGenerator.Commands.GenerateFishDecorations.Boss;
using Courage.UI.Game.DecorationsGenerator.Commands.GenerateFishDecorations.Components;
using Courage.UI.Game.DecorationsGenerator.Commands.GenerateGrannyDecorations;
using Courage.UI.Game.DecorationsGenerator.Commands.GenerateGrannyDecorations.Boss;
using Courage.UI.Game.DecorationsGenerator.Commands.GenerateHospitalDecorations;
using Courage.UI.Game.DecorationsGenerator.Commands.GenerateHospitalDecorations.Boss;
using Courage.UI.Game.DecorationsGenerator.Commands.GeneratePuppetDecorations;
using Courage.UI.Game.DecorationsGenerator.Commands.GeneratePuppetDecorations.Boss;
using Courage.UI.Game.DecorationsGenerator.Commands.GeneratePuppetDecorations.Components;
using Courage.UI.Game.Factories;
using DG.Tweening;
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.States
{
    /// <summary>
    /// Overrides only the start and release hooks of DecorationsGenerationState; all world-specific
    /// work happens in the coroutine, and all cleanup of what this class holds happens in
    /// OnReleaseResources.
    /// </summary>
    public class BossDecorationsGenerationState : DecorationsGenerationState
    {
        /// <summary>
        /// Holds every Tuman command started by any world branch, including the two Hospital Tuman
        /// commands that the Fish branch reuses. The coroutine fills it and release empties it.
        /// </summary>
        private List<GenerateTumanCommand> _generateTumanCommands;
        
        /// <summary>
        /// Set only in the Fish branch, so in the other worlds it stays null and release skips it.
        /// </summary>
        private GenerateFishBubblesCommand _generateFishBubblesCommand;
        /// <summary>
        /// Each typed list exists because its command is generic over a different controller type,
        /// so the commands cannot share one list. In the shown branches, these three lists are
        /// filled only by the Fish world.
        /// </summary>
        private List<GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<PipesGroupController>> _generatePipesGroupsCommands;
        private List<GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<CornerPipeController>> _generateCornerPipesCommands;
        private List<GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<CogWheelsGroupController>> _generateCogWheelsGroupsCommands;
        
        /// <summary>
        /// Filled only by the Puppet world: baloons get two commands and kacheli get one.
        /// </summary>
        private List<GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<BaloonController>> _generateBaloonsCommands;
        private List<GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<KacheliController>> _generateKacheliCommands;
        
        /// <summary>
        /// One-off decoration objects built by WorldAttributesFactory. The background is set in all
        /// four handled worlds, Dymka only in Hospital, and the two Puppet objects only in Puppet.
        /// The delayed call in OnReleaseResources destroys them.
        /// </summary>
        private GameObject _bossBackground;
        private GameObject _goHospitalDymka;
        private GameObject _goPuppetRedViniet;
        private GameObject _goPuppetSpotLishtsDecoration;
        
        protected override void OnStart(object[] args)
        {
            base.OnStart(args);
            // The lists are created fresh on every start, and they must exist before
            // StartCoroutine. Unity runs the coroutine body synchronously up to its first yield,
            // and OnReleaseResources iterates these lists with no null check on the lists
            // themselves.
            _generateTumanCommands = new List<GenerateTumanCommand>();
            _generatePipesGroupsCommands = new List<GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<PipesGroupController>>();
            _generateCornerPipesCommands = new List<GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<CornerPipeController>>();
            _generateCogWheelsGroupsCommands = new List<GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<CogWheelsGroupController>>();
            _generateBaloonsCommands = new List<GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<BaloonController>>();
            _generateKacheliCommands = new List<GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<KacheliController>>();
            
            // The coroutine belongs to this MonoBehaviour, so Unity stops it if the component is
            // disabled or its GameObject is destroyed before the last step.
            StartCoroutine(StartDecorationsGenerators());
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            // Each loop calls FinishCommandOnAllObjsDestroyed on every non-null command and then
            // clears the list, so a second release call finds nothing to finish. The same pattern
            // repeats for each typed list below.
            foreach (var generateTumanCommand in _generateTumanCommands)
            {
                if (generateTumanCommand != null)
                {
                    generateTumanCommand.FinishCommandOnAllObjsDestroyed();
                }
            }
            _generateTumanCommands.Clear();
            
            // This is not a list and is not set back to null here, so the null check is what skips
            // it in the non-Fish worlds.
            if (_generateFishBubblesCommand != null)
            {
                _generateFishBubblesCommand.FinishCommandOnAllObjsDestroyed();
            }
            foreach (var generatePipesGroupsCommand in _generatePipesGroupsCommands)
            {
                if (generatePipesGroupsCommand != null)
                {
                    generatePipesGroupsCommand.FinishCommandOnAllObjsDestroyed();
                }
            }
            _generatePipesGroupsCommands.Clear();
            
            foreach (var generateCornerPipesCommand in _generateCornerPipesCommands)
            {
                if (generateCornerPipesCommand != null)
                {
                    generateCornerPipesCommand.FinishCommandOnAllObjsDestroyed();
                }
            }
            _generateCornerPipesCommands.Clear();

            foreach (var generateCogWheelsGroupsCommand in _generateCogWheelsGroupsCommands)
            {
                if (generateCogWheelsGroupsCommand != null)
                {
                    generateCogWheelsGroupsCommand.FinishCommandOnAllObjsDestroyed();
                }
            }
            _generateCogWheelsGroupsCommands.Clear();

            
            foreach (var generateBaloonsCommand in _generateBaloonsCommands)
            {
                if (generateBaloonsCommand != null)
                {
                    generateBaloonsCommand.FinishCommandOnAllObjsDestroyed();
                }
            }
            _generateBaloonsCommands.Clear();

            foreach (var generateKacheliCommand in _generateKacheliCommands)
            {
                if (generateKacheliCommand != null)
                {
                    generateKacheliCommand.FinishCommandOnAllObjsDestroyed();
                }
            }
            _generateKacheliCommands.Clear();
            
            // DOTween runs this callback after 30 seconds. The final false leaves ignoreTimeScale
            // off, so the wait follows Time.timeScale and stretches while the game is slowed or
            // paused. The fields are read when the callback fires, not when it is scheduled.
            DOVirtual.DelayedCall(30, () =>
            {
                // Unity's overloaded null check is true both for objects never created in this
                // world and for ones already destroyed elsewhere, so Destroy runs only on objects
                // that still exist.
                if (_bossBackground != null)
                {
                    Destroy(_bossBackground);
                }
                if (_goHospitalDymka != null)
                {
                    Destroy(_goHospitalDymka);
                }
                if (_goPuppetRedViniet != null)
                {
                    Destroy(_goPuppetRedViniet);
                }
                if (_goPuppetSpotLishtsDecoration != null)
                {
                    Destroy(_goPuppetSpotLishtsDecoration);
                }
            }, false);
        }

        /// <summary>
        /// Runs inside StartCoroutine. Everything before the first yield happens in the same frame
        /// as OnStart, and each yield return null defers the next step by one frame, which spreads
        /// the creation of many generators over many frames. A world type that matches none of the
        /// four cases gets only the wallpaper-hole generator and no background.
        /// </summary>
        public IEnumerator StartDecorationsGenerators()
        {
            //Общие для всех волн
            CreateAndStartNewDecorationsGenerator<GameGenerateWallpaperHoleOpenCommand>();

            // Worked trace for Granny. Frame 0 creates the wallpaper-hole generator and the
            // background. Frames 1 to 4 start the four stair decorations, and frames 5 to 11 start
            // the seven generators given the camera's left edge. Frames 12 to 15 start the four
            // Tuman commands, so the last one starts fifteen frames after OnStart.
            switch (Model.CurrentWorldType)
            {
                // In every branch the background comes first, in the same frame or the frame of
                // the first yield. The order of the later steps decides the frame in which each
                // piece appears.
                case EWorldType.Granny:
                    //Фон
                    _bossBackground = Singleton<WorldAttributesFactory>.Instance.CreateBossBackground(View.MainCamera, EWorldAttributeType.GrannyBossBackground);
                    yield return null;

                    //Общие
                    RegisterAndStartNewDecorationsGenerator<GenerateGrannyPicturesBelowStairsCommand>();
                    yield return null;
                    RegisterAndStartNewDecorationsGenerator<GenerateGrannyTvOnStairsCommand>();
                    yield return null;
                    RegisterAndStartNewDecorationsGenerator<GenerateGrannyTvBelowStairsCommand>();
                    yield return null;
                    RegisterAndStartNewDecorationsGenerator<GenerateBloodyWrightingsBelowStairsCommand>();
                    yield return null;
                    
                    // MainCameraRect.xMin is read anew at each call, one frame apart. If the
                    // camera moves in between, each of these generators gets the left edge as it
                    // stood when that generator started.
                    RegisterAndStartNewDecorationsGenerator<GenerateGrannyKusokACommand>(View.MainCameraRect.xMin);
                    yield return null;
                    RegisterAndStartNewDecorationsGenerator<GenerateGrannyKusokBCommand>(View.MainCameraRect.xMin);
                    yield return null;
                    RegisterAndStartNewDecorationsGenerator<GenerateGrannyKusokCCommand>(View.MainCameraRect.xMin);
                    yield return null;
                    RegisterAndStartNewDecorationsGenerator<GenerateGrannyObjectsA1234Command>(View.MainCameraRect.xMin);
                    yield return null;
                    RegisterAndStartNewDecorationsGenerator<GenerateGrannyBlurryClockBCommand>(View.MainCameraRect.xMin);
                    yield return null;
                    RegisterAndStartNewDecorationsGenerator<GenerateGrannyBlurryClockCCommand>(View.MainCameraRect.xMin);
                    yield return null;
                    RegisterAndStartNewDecorationsGenerator<GenerateGrannyBlurryShkafCommand>(View.MainCameraRect.xMin);
                    yield return null;
                    // Tuman commands are kept in this class's list instead of going through the
                    // inherited helper, so OnReleaseResources can finish them itself.
                    _generateTumanCommands.Add(MonoCommand.ExecuteOn<GenerateGrannyTuman1Command>(gameObject));
                    yield return null;
                    _generateTumanCommands.Add(MonoCommand.ExecuteOn<GenerateGrannyTuman2Command>(gameObject));
                    yield return null;
                    _generateTumanCommands.Add(MonoCommand.ExecuteOn<GenerateGrannyTuman3Command>(gameObject));
                    yield return null;
                    _generateTumanCommands.Add(MonoCommand.ExecuteOn<GenerateGrannyTuman4BelowStairsCommand>(gameObject));
                    yield return null;
                    
                    break;
                
                case EWorldType.Hospital:
                    //Фон
                    _bossBackground = Singleton<WorldAttributesFactory>.Instance.CreateBossBackground(View.MainCamera, EWorldAttributeType.HospitalBossBackground);
                    yield return null;
                    //Общие
                    RegisterAndStartNewDecorationsGenerator<GenerateHospitalDropCountersInFrontOfStairsCommand>();
                    yield return null;
                    RegisterAndStartNewDecorationsGenerator<GenerateHospitalXPicturesOnStairsCommand>();
                    yield return null;
                    RegisterAndStartNewDecorationsGenerator<GenerateHospitalPlitkaOnStairsCommand>();
                    yield return null;
                    RegisterAndStartNewDecorationsGenerator<GenerateHospitalWheelchairOnStairsCommand>();
                    yield return null;
                    RegisterAndStartNewDecorationsGenerator<GenerateHospitalWheelchairBelowStairsCommand>();
                    yield return null;
                    
                    RegisterAndStartNewDecorationsGenerator<GenerateHospitalKusokACommand>(View.MainCameraRect.xMin);
                    yield return null;
                    RegisterAndStartNewDecorationsGenerator<GenerateHospitalKusokBCommand>(View.MainCameraRect.xMin);
                    yield return null;
                    RegisterAndStartNewDecorationsGenerator<GenerateHospitalKusokCCommand>(View.MainCameraRect.xMin);
                    yield return null;
                    RegisterAndStartNewDecorationsGenerator<GenerateHospitalBigTiles1Command>(View.MainCameraRect.xMin);
                    yield return null;
                    RegisterAndStartNewDecorationsGenerator<GenerateHospitalBigTiles2Command>(View.MainCameraRect.xMin);
                    yield return null;
                    RegisterAndStartNewDecorationsGenerator<GenerateHospitalFarTilesCommand>(View.MainCameraRect.xMin);
                    yield return null;
                    RegisterAndStartNewDecorationsGenerator<GenerateHospitalXBPicturesCommand>(View.MainCameraRect.xMin);
                    yield return null;
                    RegisterAndStartNewDecorationsGenerator<GenerateHospitalSnowflakes1Command>(View.MainCameraRect.xMin);
                    yield return null;
                    RegisterAndStartNewDecorationsGenerator<GenerateHospitalSnowflakes2Command>(View.MainCameraRect.xMin);
                    yield return null;
                    _generateTumanCommands.Add(MonoCommand.ExecuteOn<GenerateHospitalTuman1Command>(gameObject));
                    yield return null;
                    _generateTumanCommands.Add(MonoCommand.ExecuteOn<GenerateHospitalTuman2BelowStairsCommand>(gameObject));
                    yield return null;
                    //Уникальные
                     _goHospitalDymka = Singleton<WorldAttributesFactory>.Instance.CreateHospitalDymkaDecoration(View.MainCamera);
                    yield return null;
                    break;
                
                case EWorldType.Fish:
                    //Фон
                    _bossBackground = Singleton<WorldAttributesFactory>.Instance.CreateBossBackground(View.MainCamera, EWorldAttributeType.FishBossBackground);
                    yield return null;
                    //Общие
                    RegisterAndStartNewDecorationsGenerator<GenerateFishChildsSkullOnStairsCommand>();
                    yield return null;
                    RegisterAndStartNewDecorationsGenerator<GenerateFishChildsSkullBelowStairsCommand>();
                    yield return null;
                    RegisterAndStartNewDecorationsGenerator<GenerateFishCogwheel2OnStairsCommand>();
                    yield return null;
                    RegisterAndStartNewDecorationsGenerator<GenerateFishCogwheel2BelowStairsCommand>();
                    yield return null;
                    // Commands whose controller type has a typed list are started directly. Their
                    // start position comes from FirstSpawnXPosForDecorations rather than from the
                    // camera's left edge.
                    _generateCornerPipesCommands.Add(MonoCommand.ExecuteOn<GenerateFishCornerPipeUpwardBelowStairsCommand>(gameObject,
                        new GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<CornerPipeController>.ParamsClass(FirstSpawnXPosForDecorations, true)));
                    yield return null;
                    _generateCogWheelsGroupsCommands.Add(MonoCommand.ExecuteOn<GenerateFishCogwheelsGroupBigOnStairsCommand>(gameObject,
                        new GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<CogWheelsGroupController>.ParamsClass(FirstSpawnXPosForDecorations, true)));
                    yield return null;
                    _generateCogWheelsGroupsCommands.Add(MonoCommand.ExecuteOn<GenerateFishCogwheelsGroupBigBehindHandrailsCommand>(gameObject,
                        new GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<CogWheelsGroupController>.ParamsClass(FirstSpawnXPosForDecorations, true)));
                    yield return null;
                    //Уникальные
                    RegisterAndStartNewDecorationsGenerator<GenerateFishKusokACommand>(View.MainCameraRect.xMin);
                    yield return null;
                    RegisterAndStartNewDecorationsGenerator<GenerateFishKusokBCommand>(View.MainCameraRect.xMin);
                    yield return null;
                    RegisterAndStartNewDecorationsGenerator<GenerateFishKusokCCommand>(View.MainCameraRect.xMin);
                    yield return null;
                    RegisterAndStartNewDecorationsGenerator<GenerateFishSeawed23Command>(View.MainCameraRect.xMin);
                    yield return null;
                    RegisterAndStartNewDecorationsGenerator<GenerateFishSeawed1Command>(View.MainCameraRect.xMin);
                    yield return null;
                    RegisterAndStartNewDecorationsGenerator<GenerateFishCogwheelsAndCornerPipeCommand>(View.MainCameraRect.xMin);
                    yield return null;
                    RegisterAndStartNewDecorationsGenerator<GenerateFishSnowflakes1Command>(View.MainCameraRect.xMin);
                    yield return null;
                    RegisterAndStartNewDecorationsGenerator<GenerateFishSnowflakes2Command>(View.MainCameraRect.xMin);
                    yield return null;
                    // The Fish world reuses the two Hospital Tuman commands, which go into the
                    // same shared list.
                    _generateTumanCommands.Add(MonoCommand.ExecuteOn<GenerateHospitalTuman1Command>(gameObject));
                    yield return null;
                    _generateTumanCommands.Add(MonoCommand.ExecuteOn<GenerateHospitalTuman2BelowStairsCommand>(gameObject));
                    yield return null;
                    //Генерация подводных объектов
                    _generateFishBubblesCommand = MonoCommand.ExecuteOn<GenerateFishBubblesCommand>(gameObject);
                    yield return null; 
                    // The pipes group command is the last step of the Fish branch; the Fish branch
                    // is the only one that fills the pipes list.
                    _generatePipesGroupsCommands.Add(MonoCommand.ExecuteOn<GenerateFishPipesGroupBelowStairsCommand>(gameObject,
                        new GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<PipesGroupController>.ParamsClass(FirstSpawnXPosForDecorations, true)));
                    yield return null;
                    break;
                
                case EWorldType.Puppet:
                    //Фон
                    _bossBackground = Singleton<WorldAttributesFactory>.Instance.CreateBossBackground(View.MainCamera, EWorldAttributeType.PuppetBossBackground);
                    yield return null;
                    //Общие
                    RegisterAndStartNewDecorationsGenerator<GeneratePuppetStairsDecalsOnStairsCommand>();
                    yield return null;
                    RegisterAndStartNewDecorationsGenerator<GeneratePuppetKeglaOnStairsCommand>();
                    yield return null;
                    RegisterAndStartNewDecorationsGenerator<GeneratePuppetKeglaBelowStairsCommand>();
                    yield return null;
                    RegisterAndStartNewDecorationsGenerator<GeneratePuppetBallsOnStairsCommand>();
                    yield return null;
                    RegisterAndStartNewDecorationsGenerator<GeneratePuppetBallsBelowStairsCommand>();
                    yield return null;
                    RegisterAndStartNewDecorationsGenerator<GeneratePuppetKusokACommand>(View.MainCameraRect.xMin);
                    yield return null;
                    RegisterAndStartNewDecorationsGenerator<GeneratePuppetKusokBCommand>(View.MainCameraRect.xMin);
                    yield return null;
                    RegisterAndStartNewDecorationsGenerator<GeneratePuppetFlyingAGroupObjsCommand>(View.MainCameraRect.xMin);
                    yield return null;
                    RegisterAndStartNewDecorationsGenerator<GeneratePuppetBossRopeLadderCommand>(View.MainCameraRect.xMin);
                    yield return null;
                    RegisterAndStartNewDecorationsGenerator<GeneratePuppetBossFlazhkiCommand>(View.MainCameraRect.xMin);
                    yield return null;
                    RegisterAndStartNewDecorationsGenerator<GeneratePuppetBossBlurryBallCommand>(View.MainCameraRect.xMin);
                    yield return null;
                    RegisterAndStartNewDecorationsGenerator<GeneratePuppetDraperijaCommand>(View.MainCameraRect.xMin);
                    yield return null;
                    RegisterAndStartNewDecorationsGenerator<GeneratePuppetBossKachelki2Command>(View.MainCameraRect.xMin);
                    yield return null;
                    RegisterAndStartNewDecorationsGenerator<GeneratePuppetPepel1Command>(View.MainCameraRect.xMin);
                    yield return null;
                    RegisterAndStartNewDecorationsGenerator<GeneratePuppetPepel2Command>(View.MainCameraRect.xMin);
                    yield return null;
                    // Both baloon commands share one list because both generate BaloonController
                    // objects; both take FirstSpawnXPosForDecorations as their start position.
                    _generateBaloonsCommands.Add(MonoCommand.ExecuteOn<GeneratePuppetBaloonsInBossStateCommand>(gameObject,
                        new GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<BaloonController>.ParamsClass(FirstSpawnXPosForDecorations, true)));
                    yield return null;
                    _generateBaloonsCommands.Add(MonoCommand.ExecuteOn<GeneratePuppetBluryBaloonsInBossStateCommand>(gameObject,
                        new GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<BaloonController>.ParamsClass(FirstSpawnXPosForDecorations, true)));
                    yield return null;
                    //Уникальные
                    _goPuppetRedViniet = Singleton<WorldAttributesFactory>.Instance.CreatePuppetRedVinietDecoration(View.MainCamera);
                    yield return null;
                    _generateKacheliCommands.Add(MonoCommand.ExecuteOn<GeneratePuppetBossKacheli1Command>(gameObject,
                        new GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<KacheliController>.ParamsClass(FirstSpawnXPosForDecorations, true)));
                    yield return null;
                    _generateTumanCommands.Add(MonoCommand.ExecuteOn<GeneratePuppetTuman1Command>(gameObject));
                    yield return null;
                    _generateTumanCommands.Add(MonoCommand.ExecuteOn<GeneratePuppetTuman2Command>(gameObject));
                    yield return null;
                    _generateTumanCommands.Add(MonoCommand.ExecuteOn<GeneratePuppetTuman3BelowStairsCommand>(gameObject));
                    yield return null;
                    // Unlike the other factory objects, this one receives the girl's transform
                    // from Controller as well as the camera. It is the last step of the Puppet
                    // branch, sixteen generator steps after the background.
                    _goPuppetSpotLishtsDecoration = Singleton<WorldAttributesFactory>.Instance.CreatePuppetBossSpotLishtsDecoration(View.MainCamera, Controller.Girl.transform);
                    yield return null;
                    break;
            }
        }
    }
}
