/*
 * Runs the boss phase of a round. On start it frames the camera on the girl, sets her walking,
 * switches decoration generation to boss mode and launches a world-specific boss generator, with
 * flying enemies added 20 seconds later. When the boss spawns, OnBossSpawned subscribes to its
 * events and binds the health bar. From then on the boss either walks away, which hands control
 * back to GamePlayVsEnemiesState, or dies, which ends the game as a win. Repeating ambient timers
 * are DOTween delayed calls that stop rescheduling once IsRunning is false.
 * CommonEnemiesGenerators is shared by the start, release and boss-death paths.
 */
using Courage.Enums.Game;
using Courage.UI.Components;
using Courage.UI.Game.Characters.Enemies.BossEnemy;
using Courage.UI.Game.Commands.GenerateEnemies;
using Courage.UI.Game.DecorationsGenerator.States;
using Courage.UI.Game.Factories;
using Courage.UI.IndependentCommands;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using BaseEnemyController = Courage.UI.Game.Characters.Enemies.BaseEnemy.EnemyController;
using Courage.UI.Game.CCamera.States;
using Courage.Sound.SoundManagers.GlobalSoundManager;
using Courage.Enums;
using Courage.UI.Game.Commands;
using Courage.UI.Game.Characters.Girl;
using SyroLio.Core;

namespace Courage.UI.Game.States
{
    public class GamePlayVsBossState : GameState<GamePlayVsBossState.ParamsClass>
    {
        /// <summary>
        /// Start options for the boss phase; the single flag is passed on to the boss decorations
        /// generator state.
        /// </summary>
        public class ParamsClass
        {
            public readonly bool GenerateDecorationsFromLeftCameraEdge;

            public ParamsClass(bool generateDecorationsFromLeftCameraEdge)
            {
                GenerateDecorationsFromLeftCameraEdge = generateDecorationsFromLeftCameraEdge;
            }
        }

		/// <summary>
		/// Set by the world switch in StartEnemiesGenerators; its spawn handler is detached again
		/// on the first spawn.
		/// </summary>
		private GenerateBossCommand _generateBossCommand;

		/// <summary>
		/// Created about 5 seconds after start and faded out 5 seconds after the boss walks away;
		/// null before creation.
		/// </summary>
		private CSprite _bossVignette;

        /// <summary>
        /// Every generator added here is told to finish on release and has its enemies killed when
        /// the boss dies.
        /// </summary>
        protected List<GameGenerateCommonEnemiesCommand> CommonEnemiesGenerators;

        #region Overrides of BaseState
        protected override void OnStart(object[] args)
        {
            base.OnStart(args);

            View.BtnPause.onClick.AddListener(Controller.OnBtnPauseClick_Handler);
            // Zero delay, so the round indicator animates at once. Mathf.Min clamps the shown
            // round, so a RoundIndex above kMaxAllowedRounds displays as the maximum.
            View.LevelProgressIndicatorController.StartUpdateViewAnimation(Mathf.Min(Model.RoundIndex, GameModel.kMaxAllowedRounds), 0);

            Controller.DecorationsGeneratorStateMachine.ApplyState<BossDecorationsGenerationState>(new DecorationsGenerationState.ParamsClass(Params.GenerateDecorationsFromLeftCameraEdge));

            CameraApplyFollowGirlState();
            GirlApplyWalkState();

            // Created before StartEnemiesGenerators, whose delayed callback adds to it, and before
            // release or boss death iterate it.
            CommonEnemiesGenerators = new List<GameGenerateCommonEnemiesCommand>();
            StartEnemiesGenerators();

            // Five seconds in, the camera switches to boss framing and the vignette begins its
            // 6-second fade-in. DelayedCall with 0 plays the appearance noise from a tween
            // callback rather than inline.
            DOVirtual.DelayedCall(5, () =>
            {
                View.CCameraController.ApplyBossViewSettings();
                AnimatedShowBossVignette();
                DOVirtual.DelayedCall(0, SyroLio.Core.MonoSingleton<GlobalSoundManager>.Instance.BossAppearingNoise.Play);
            });

            // true marks entry into the world for the boss phase; the enemies state passes false
            // here.
            Controller.Girl.NotifyWithEnteredNewWorld(Model.CurrentWorldType, true);

            if (Model.CurrentWorldType == EWorldType.Granny)
            {
                PlayGrannyCakeMoanSoundRepeatedly();
            }

            if (Model.CurrentWorldType == EWorldType.Puppet)
            {
                // The puppet laugh begins 9 seconds in, only if this state is still running, and
                // then repeats on its own.
                DOVirtual.DelayedCall(9, () =>
                {
                    if (IsRunning)
                    {
                        PlayPuppetLaughSoundRepeatedly();
                    }
                });
            }

            // Granny and Hospital both get the repeating roar, so in Granny two self-rescheduling
            // chains run at once.
            if (Model.CurrentWorldType == EWorldType.Granny || Model.CurrentWorldType == EWorldType.Hospital)
            {
                PlayBossMonsterRoarSoundRepeatedly();
            }
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            View.BtnPause.onClick.RemoveListener(Controller.OnBtnPauseClick_Handler);

            // Generators are not stopped outright here; each is told to finish once all of its
            // objects are destroyed.
            foreach (GameGenerateCommonEnemiesCommand gameGenerateCommonEnemiesCommand in CommonEnemiesGenerators)
            {
                gameGenerateCommonEnemiesCommand.FinishCommandOnAllObjsDestroyed();
            }
        }
        #endregion

        /// <summary>
        /// Chooses the boss generator by world type. Each one gets the right camera edge as its
        /// spawn X and true as the second flag, where the enemies state passes false. It then
        /// subscribes to the spawn.
        /// </summary>
        protected void StartEnemiesGenerators()
        {
			switch(Model.CurrentWorldType)
			{
			case EWorldType.Granny:
				_generateBossCommand = GenerateBossCommand.ExecuteOn<GenerateGrannyBossCommand>(gameObject, new GameGenerateCommonEnemiesCommand.ParamsClass(View.MainCameraRect.xMax, true));
				break;
			case EWorldType.Hospital:
				_generateBossCommand = GenerateBossCommand.ExecuteOn<GenerateHospitalBossCommand>(gameObject, new GameGenerateCommonEnemiesCommand.ParamsClass(View.MainCameraRect.xMax, true));
				break;
			case EWorldType.Fish:
				_generateBossCommand = GenerateBossCommand.ExecuteOn<GenerateFishBossCommand>(gameObject, new GameGenerateCommonEnemiesCommand.ParamsClass(View.MainCameraRect.xMax, true));
				break;
			case EWorldType.Puppet:
				_generateBossCommand = GenerateBossCommand.ExecuteOn<GeneratePuppetBossCommand>(gameObject, new GameGenerateCommonEnemiesCommand.ParamsClass(View.MainCameraRect.xMax, true));
				break;
			}
				
			// OnBossSpawned detaches itself on the first spawn, so only one boss is wired up per
			// start.
			_generateBossCommand.OnBossSpawn += OnBossSpawned;

			// Flying enemies join 20 seconds in with the Boss environment type. The IsRunning
			// check keeps them from starting after this state has been left.
			DOVirtual.DelayedCall(20, () =>
            {
                if (IsRunning)
                {
                    CommonEnemiesGenerators.Add(GenerateFlying1sOnStairsCommand.ExecuteOn<GenerateFlying1sOnStairsCommand>(gameObject,
                        new GenerateFlying1sOnStairsCommand.ParamsClass(View.MainCameraRect.xMax, false, GenerateFlying1sOnStairsCommand.EGenerationEnvironmentType.Boss)));
                }
            });
        }

        /// <summary>
        /// Wires the spawned boss into this state: its walk-away, death and attack events, and the
        /// health bar, which shows 2 seconds later. The cast throws InvalidCastException if the
        /// spawned controller is not a BossEnemyController.
        /// </summary>
        private void OnBossSpawned(BaseEnemyController obj)
        {
			if (_generateBossCommand != null)
			{
				_generateBossCommand.OnBossSpawn -= OnBossSpawned;
			}

            BossEnemyController bossEnemyController = (BossEnemyController)obj;

            bossEnemyController.OnStartWalkingAwayForRelax += OnBossStartWalkingAwayForRelax_Handler;

            bossEnemyController.OnDie += OnBossDie;
            bossEnemyController.OnAttackCharging_Event += OnBossAttackCharging_Handler;
            bossEnemyController.OnAttackStateApplied_Event += OnBossAttackStateApplied_Handler;

            View.BossHealthBarController.ListenForBoss(bossEnemyController);

            DOVirtual.DelayedCall(2, () =>
            {
                View.BossHealthBarController.StartShowAnimation();
            });
        }

        /// <summary>
        /// Builds the full-screen vignette for the current world. Its Z is set relative to a
        /// background layer: 0.01 above the Wallpapers Z for Granny, Fish and Puppet, and 0.001
        /// below the GrannyKusokA Z for Hospital.
        /// </summary>
        private void AnimatedShowBossVignette()
        {
            switch (Model.CurrentWorldType)
            {
                case EWorldType.Granny:
                    _bossVignette = WorldAttributesFactory.Instance.CreateDecoration(Enums.Game.WorldDecorations.EWorldAttributeType.GrannyVignette);
				MGTransformUtils.SetPosZ(_bossVignette.transform, View.Depths2DContainer.Wallpapers.position.z + 0.01f);
                    break;
                case EWorldType.Hospital:
                    _bossVignette = WorldAttributesFactory.Instance.CreateDecoration(Enums.Game.WorldDecorations.EWorldAttributeType.GrannyVignette);
				MGTransformUtils.SetPosZ(_bossVignette.transform, View.Depths2DContainer.GrannyKusokA.position.z - 0.001f);
                    break;
                case EWorldType.Fish:
                    _bossVignette = WorldAttributesFactory.Instance.CreateDecoration(Enums.Game.WorldDecorations.EWorldAttributeType.GrannyVignette);
				MGTransformUtils.SetPosZ(_bossVignette.transform, View.Depths2DContainer.Wallpapers.position.z + 0.01f);
                    break;
                case EWorldType.Puppet:
                        _bossVignette = WorldAttributesFactory.Instance.CreateDecoration(Enums.Game.WorldDecorations.EWorldAttributeType.GrannyVignette);
				MGTransformUtils.SetPosZ(_bossVignette.transform, View.Depths2DContainer.Wallpapers.position.z + 0.01f);
                    break;
            }

			// The resize command fits the sprite to the orthographic camera in both width and
			// height. The sprite then fades to full opacity over 6 seconds.
			MonoCommand.ExecuteOn<ResizeSpriteRendererToOrtoCameraSizeCommand>(_bossVignette.gameObject, new ResizeSpriteRendererToOrtoCameraSizeCommand.ParamsClass(View.CCameraController.Camera, _bossVignette.SpriteRenderer, true, EResizingType.AdjustWidthAndHeight));

            _bossVignette.SpriteRenderer.DOFade(1, 6);
        }

        /// <summary>
        /// Does nothing if the vignette was never created. Otherwise it fades to transparent over 3
        /// seconds, then destroys the resize command component and removes the decoration through
        /// the factory.
        /// </summary>
        private void AnimatedHideBossVignette()
        {
            if (_bossVignette != null)
            {
                _bossVignette.SpriteRenderer.DOFade(0, 3).OnComplete(() =>
                {
				Destroy(_bossVignette.GetComponent<ResizeSpriteRendererToOrtoCameraSizeCommand>());
                    WorldAttributesFactory.Instance.RemoveDecoration(_bossVignette); });
            }
        }

        /// <summary>
        /// The boss leaves to rest. Its walk-away and attack handlers are detached and the health
        /// bar hides. The game then returns to GamePlayVsEnemiesState with
        /// startedAfterPlayVsBossState true, which adds 3 seconds to that state's enemy timers and
        /// uses the subsequent boss delay. The vignette fades 5 seconds later.
        /// </summary>
        private void OnBossStartWalkingAwayForRelax_Handler(BossEnemyController obj)
        {
            Controller.BossEnemy.OnStartWalkingAwayForRelax -= OnBossStartWalkingAwayForRelax_Handler;

            Controller.BossEnemy.OnAttackCharging_Event -= OnBossAttackCharging_Handler;
            Controller.BossEnemy.OnAttackStateApplied_Event -= OnBossAttackStateApplied_Handler;

            View.BossHealthBarController.StartHideAnimation();

            Controller.ApplyGamePlayVsEnemiesState(new GamePlayVsEnemiesState.ParamsClass(false, true));
            DOVirtual.DelayedCall(5, () =>
            { 
                AnimatedHideBossVignette();
            });
        }

        /// <summary>
        /// The boss is killed. Enemies from every shared generator are killed and the boss handlers
        /// are detached. The health bar is cleared and hidden, the boss is removed and
        /// Controller.BossEnemy is nulled. Only then is the win game-over state applied.
        /// </summary>
        private void OnBossDie(BaseEnemyController obj)
        {
            foreach (GameGenerateCommonEnemiesCommand gameGenerateCommonEnemiesCommand in CommonEnemiesGenerators)
            {
                gameGenerateCommonEnemiesCommand.KillEnemies();
            }

            obj.OnDie -= OnBossDie;
            ((BossEnemyController)obj).OnAttackCharging_Event -= OnBossAttackCharging_Handler;
            ((BossEnemyController)obj).OnAttackStateApplied_Event -= OnBossAttackStateApplied_Handler;

            View.BossHealthBarController.ClearListenedBoss();
            View.BossHealthBarController.StartHideAnimation();

            CharactersFactory.Instance.RemoveBoss(obj);
            Controller.BossEnemy = null;

            Controller.ApplyGameOverState(new GameOverState.ParamsClass(EGameOverType.GirlWin));
        }

        /// <summary>
        /// Shows the first-boss-attack tutorial only when tutorials are enabled and it is not yet
        /// marked complete. After the 0.1-second delay an IsRunning check cancels it if the state
        /// has changed in between.
        /// </summary>
        private void OnBossAttackCharging_Handler(BossEnemyController obj)
        {
            if (AppModel.Instance.SavableConfigs.AppSettingsSavableConfig.TutorialsOn)
                if (AppModel.Instance.SavableConfigs.PlayerSavableConfig.Player.MapTutorialsToCompletionStatus[
                    ETutorialType.FirsBossAttack] == false)
                {
                    DOVirtual.DelayedCall(0.1f, () =>
                    {
                        if (!IsRunning)
                        {
                            return;
                        }

                        Controller
                            .ExecuteGameTutorialCommand(
                                new GameTutorialCommand.ParamsClass(ETutorialType.FirsBossAttack));
                    });
                }
        }

        private void OnBossAttackStateApplied_Handler(BossEnemyController obj)
        {
            View.PlayMusicOnBossAppear();
        }

        /// <summary>
        /// Reschedules itself after a random 7 to 15 seconds, drawn anew each time, for as long as
        /// the state runs.
        /// </summary>
        private void PlayGrannyCakeMoanSoundRepeatedly()
        {
            DOVirtual.DelayedCall(Random.Range(7f, 15f), () =>
            {
                if (IsRunning)
                {
                    PlayGrannyCakeMoanSoundRepeatedly();
                }
            });
        }

        /// <summary>
        /// Plays at once, then again after a random 18 to 26 seconds each time while the state
        /// runs.
        /// </summary>
        private void PlayPuppetLaughSoundRepeatedly()
        {
            SyroLio.Core.MonoSingleton<GlobalSoundManager>.Instance.PuppetLaugh.Play();
            DOVirtual.DelayedCall(Random.Range(18f, 26f), () =>
            {
                if (IsRunning)
                {
                    PlayPuppetLaughSoundRepeatedly();
                }
            });
        }

        /// <summary>
        /// Waits 10 to 20 seconds before each roar, so no roar plays at start. A false IsRunning
        /// ends the chain.
        /// </summary>
        private void PlayBossMonsterRoarSoundRepeatedly()
        {
            DOVirtual.DelayedCall(Random.Range(10f, 20f), () =>
            {
                if (IsRunning)
                {
                    SyroLio.Core.MonoSingleton<GlobalSoundManager>.Instance.BossMonsterRoar.Play();
                    PlayBossMonsterRoarSoundRepeatedly();
                }
            });
        }
    }
}
