/*
 * Runs the ordinary enemy phase of a round and counts it. On start it increments RoundIndex,
 * switches decoration generation to common mode and starts crawling and flying enemy generators on
 * short timers. It also schedules the boss. A boss icon is placed on the wallpaper 2.5 seconds
 * before the switch to GamePlayVsBossState. That delay comes from static config and depends on
 * whether this phase follows a boss. Every delayed callback that touches gameplay checks
 * IsRunning, and collected generators are told to finish on release.
 */
using Courage.UI.Game.Commands;
using Courage.UI.Game.Commands.GenerateEnemies;
using Courage.UI.Game.DecorationsGenerator.Commands;
using Courage.UI.Game.DecorationsGenerator.Commands.AllWorldsDecorations;
using Courage.UI.Game.DecorationsGenerator.States;
using Courage.UI.Game.States;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Courage.UI.Game.States
{
    public class GamePlayVsEnemiesState : GameState<GamePlayVsEnemiesState.ParamsClass>
    {
        public class ParamsClass
        {
            public readonly bool GenerateDecorationsFromLeftCameraEdge;
            /// <summary>
            /// true when entered after a boss walks away. It selects the subsequent boss delay and
            /// adds 3 seconds to the enemy start times.
            /// </summary>
            public readonly bool StartedAfterPlayVsBossState;

            public ParamsClass(bool generateDecorationsFromLeftCameraEdge, bool startedAfterPlayVsBossState)
            {
                GenerateDecorationsFromLeftCameraEdge = generateDecorationsFromLeftCameraEdge;
                StartedAfterPlayVsBossState = startedAfterPlayVsBossState;
            }
        }

        protected List<GameGenerateCommonEnemiesCommand> CommonEnemiesGenerators;

        #region Overrides of BaseState
        protected override void OnStart(object[] args)
        {
            base.OnStart(args);

            View.BtnPause.onClick.AddListener(Controller.OnBtnPauseClick_Handler);

            // The round counter advances on each entry, including re-entry after a boss.
            Model.RoundIndex++;
            Model.SetChanged();

            Controller.DecorationsGeneratorStateMachine.ApplyState<CommonDecorationsGenerationState>(new CommonDecorationsGenerationState.ParamsClass(Params.GenerateDecorationsFromLeftCameraEdge, Params.StartedAfterPlayVsBossState));

            CameraApplyFollowGirlState();

            if (Params.StartedAfterPlayVsBossState)
            {
                View.CCameraController.ApplyStandartSettings();
                DOVirtual.DelayedCall(2, () =>
                {
                });

                // After a boss, the default foreground vignette returns 13 seconds in; on a first
                // entry it is not shown here.
                DOVirtual.DelayedCall(13, () =>
                {
                    if (!IsRunning)
                    {
                        return;
                    }
                    View.AnimatedShowDefaultForegroundVignette();
                });
            }
            else
            {
                View.CCameraController.ApplyStandartSettings();
            }

            GirlApplyWalkState();

            CommonEnemiesGenerators = new List<GameGenerateCommonEnemiesCommand>();
            StartEnemiesGenerators();

            // Both delays come from GameSettingsStaticConfig, and the boss state starts when this
            // delay elapses.
            float delay = Params.StartedAfterPlayVsBossState ? AppModel.Instance.StaticConfigs.GameSettingsStaticConfig.BossSubsequentSpawningDelay : AppModel.Instance.StaticConfigs.GameSettingsStaticConfig.BossFirstSpawningDelay;

            // For example, with a delay of 30 seconds the boss icon is generated at 27.5 seconds,
            // just before the switch at 30.
            DOVirtual.DelayedCall(delay - 2.5f, () =>
            {
                if (!IsRunning)
                {
                    return;
                }
                
                GenerateBossIconOnWallpapersCommand.ExecuteOn<GenerateBossIconOnWallpapersCommand>(gameObject,
                            new GameGenerateDecorativeCSpriteObjectsCommand.ParamsClass(View.MainCameraRect.xMax, false));
            });

            DOVirtual.DelayedCall(delay, () =>
            {
                if (IsRunning)
                {
                    ApplyGamePlayVsBossState();
                }
            });

            // The indicator gets the same delay as the boss switch, with the shown round clamped
            // to kMaxAllowedRounds.
            View.LevelProgressIndicatorController.StartUpdateViewAnimation(Mathf.Min(Model.RoundIndex, GameModel.kMaxAllowedRounds), delay);

            Controller.Girl.NotifyWithEnteredNewWorld(Model.CurrentWorldType, false);

            // The opening tutorial runs 2 seconds in, only when tutorials are enabled and
            // GameBegin is not yet complete.
            if (AppModel.Instance.SavableConfigs.AppSettingsSavableConfig.TutorialsOn)
                if (AppModel.Instance.SavableConfigs.PlayerSavableConfig.Player.MapTutorialsToCompletionStatus[Enums.ETutorialType.GameBegin] == false)
                {
                    DOVirtual.DelayedCall(2, () =>
                    {
                        if (!IsRunning)
                        {
                            return;
                        }

                        Controller.ExecuteGameTutorialCommand(new GameTutorialCommand.ParamsClass(Enums.ETutorialType.GameBegin));
                    });
                }

            View.PlayMusicOnGameStart();
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            View.BtnPause.onClick.RemoveListener(Controller.OnBtnPauseClick_Handler);

            foreach (GameGenerateCommonEnemiesCommand gameGenerateCommonEnemiesCommand in CommonEnemiesGenerators)
            {
                gameGenerateCommonEnemiesCommand.FinishCommandOnAllObjsDestroyed();
            }
        }
        #endregion

        /// <summary>
        /// Start times are 0.5 s for flying and 4 s for crawling on a first entry, or 3.5 s and 7 s
        /// after a boss. Each generator created goes into CommonEnemiesGenerators so release can
        /// reach it.
        /// </summary>
        protected void StartEnemiesGenerators()
        {
            float addDelay = 0;
            if (Params.StartedAfterPlayVsBossState)
            {
                addDelay += 3f;
            }

            DOVirtual.DelayedCall(4 + addDelay, () =>
            {
                if (IsRunning)
                {
                    CommonEnemiesGenerators.Add(GenerateCrawling1sOnStairsCommand.ExecuteOn<GenerateCrawling1sOnStairsCommand>(gameObject,
                        new GameGenerateCommonEnemiesCommand.ParamsClass(View.MainCameraRect.xMax, false)));
                }
            });

            DOVirtual.DelayedCall(0.5f + addDelay, () =>
            {
                if (IsRunning)
                {
                    CommonEnemiesGenerators.Add(GenerateFlying1sOnStairsCommand.ExecuteOn<GenerateFlying1sOnStairsCommand>(gameObject,
                        new GenerateFlying1sOnStairsCommand.ParamsClass(View.MainCameraRect.xMax, false, GenerateFlying1sOnStairsCommand.EGenerationEnvironmentType.Common)));
                }
            });
        }

        /// <summary>
        /// Switches to the boss phase. The foreground vignette hide is not gated by IsRunning, so
        /// it still runs 5 seconds after the switch.
        /// </summary>
        private void ApplyGamePlayVsBossState()
        {
            Controller.ApplyGamePlayVsBossState(new GamePlayVsBossState.ParamsClass(false));
            DOVirtual.DelayedCall(5, () =>
            {
                View.AnimatedHideDefaultForegroundVignette();
            });
        }
    }
}
