/*
 * Abstract base for boss generators; subclasses supply the enemy type, X offset and fixed spawn
 * height. The command keeps one boss instance on Controller.BossEnemy. The first spawn creates and
 * registers it, and later spawns show the same object again. Each spawn subscribes to the boss's
 * death and walk-away events. Either event hides the boss and finishes the command. DestroyObj
 * removes both subscriptions, so handlers do not pile up on the reused instance. After a spawn the
 * boss starts closing in on the girl, an appearing noise plays after a configured delay, and
 * OnBossSpawn is raised.
 */
using System;
using Courage.UI.Game.Factories;
using Courage.UI.Game.Characters;
using Courage.UI.Game.Characters.Enemies;
using Courage.UI.Game.Characters.Enemies.BaseEnemy;
using Courage.UI.Game.Characters.Enemies.BossEnemy;
using DG.Tweening;
using SyroLio.Core;
using UnityEngine;
using Courage.UI.Game.PopUps;
using Courage.Sound.SoundManagers.GlobalSoundManager;

namespace Courage.UI.Game.Commands.GenerateEnemies
{
	public abstract class GenerateBossCommand : GameGenerateCommonEnemiesCommand
	{
		public Action<EnemyController> OnBossSpawn;
		protected abstract Enums.Game.Characters.EEnemyType EnemyType{ get; }

		protected GenerateBossCommand()
		{
			
		}


		protected override EnemyController InstantiateNewObj()
		{
			BossEnemyController enemyContrpller;
			// Reuse path: the existing boss is shown again and keeps its current model, with no
			// new Init.
			if (Controller.BossEnemy != null) {
				enemyContrpller = Controller.BossEnemy;
				Singleton<CharactersFactory>.Instance.ShowBoss(enemyContrpller);
			} else {
				enemyContrpller = (BossEnemyController)Singleton<CharactersFactory>.Instance.CreateBoss (EnemyType);
				enemyContrpller.Init (AppModel.Instance.StaticConfigs.CharactersStaticConfig.GetInitialEnemyModel (EnemyType));
				// A new boss is placed at the Bosses depth transform's Z, then registered on the
				// controller and announced to the girl.
				enemyContrpller.transform.SetPosZ (View.Depths2DContainer.Bosses.position.z);
				Controller.BossEnemy = enemyContrpller;
				Controller.Girl.NotifyWithNewBossOnMap (enemyContrpller);
			}
			// Fade is reset to fully visible on both the new and the reused path.
			enemyContrpller.View.SetFade (1);
			enemyContrpller.OnDie+= OnBossDie;
			enemyContrpller.OnWalkedAwayForRelax+= OnBossWalkedAwayForRelax_Handler;
			if (AppModel.Instance.SavableConfigs.AppSettingsSavableConfig.TutorialsOn && !AppModel.Instance.SavableConfigs.PlayerSavableConfig.Player.MapTutorialsToCompletionStatus[Enums.ETutorialType.FirsBoss]) 
			{
				// The first-boss tutorial is queued 11 seconds after spawn, but only when
				// tutorials are on and it is not yet completed, and it is dropped if the command
				// has stopped running by then.
				DOVirtual.DelayedCall (11f, () =>
					{
						if (!IsRunning) 
						{
							return;
						}
					Controller.ExecuteGameTutorialCommand (new GameTutorialCommand.ParamsClass (Enums.ETutorialType.FirsBoss));
				}, false);
			}

			FinishCommandOnAllObjsDestroyed ();
			return enemyContrpller;
		}

		protected override void DestroyObj(EnemyController obj)
		{
			obj.OnDie -= OnBossDie;
			((BossEnemyController)obj).OnWalkedAwayForRelax-= OnBossWalkedAwayForRelax_Handler;
			// Hidden through the factory, not removed, so the instance stays available in
			// Controller.BossEnemy.
			Singleton<CharactersFactory>.Instance.HideBoss (obj);
		}

		protected override void OnObjectSpawned(EnemyController obj)
		{
			base.OnObjectSpawned (obj);
			((BossEnemyController)obj).ApplyGettingCloserToGirlState (Controller.Girl);
			DOVirtual.DelayedCall (AppModel.Instance.StaticConfigs.GirlBossCloseningDelay, MonoSingleton<GlobalSoundManager>.Instance.BossAppearingNoise.Play);
			ActionUtils.SafeInvoke (OnBossSpawn, obj);
		}

		/// <summary>
		/// The base boss returns 0 for spacing and spawn height; every concrete boss overrides
		/// both.
		/// </summary>
		protected override float NextObjXOffset
		{
			get
			{
				return 0;
			}
		}

		protected override bool SpawnYPosByPercentagedDistance
		{
			get
			{
				return false;
			}
		}

		protected override float TopPointOfSpawningRange
		{
			get
			{
				return 0;
			}
		}

		protected override float BotPointOfSpawningRange
		{
			get
			{
				return 0;
			}
		}

		protected override Vector3 GenerationMovingVector
		{
			get
			{
				return Vector3.right;
			}
		}


		/// <summary>
		/// Only OnDie is removed here. The walk-away subscription is removed in DestroyObj or in
		/// its own handler.
		/// </summary>
		private void OnBossDie(EnemyController obj)
		{
			obj.OnDie -= OnBossDie;
			Singleton<CharactersFactory>.Instance.HideBoss (obj);
			FinishCommand ();
		}

		private void OnBossWalkedAwayForRelax_Handler(BossEnemyController obj)
		{
			obj.OnWalkedAwayForRelax-= OnBossWalkedAwayForRelax_Handler;
			Singleton<CharactersFactory>.Instance.HideBoss (obj);
			FinishCommand ();
		}
	}
}
