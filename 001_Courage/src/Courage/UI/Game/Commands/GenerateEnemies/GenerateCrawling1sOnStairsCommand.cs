/*
 * Spawns Crawling1 enemies that attack the girl from just beyond the right edge of the camera.
 * Each enemy is created, placed 0.01 in Z from the girl's depth, initialised from the static model
 * and sent toward the girl opposite the generation moving vector. The blade sound is started only
 * when it is not already playing, so overlapping spawns share one sound. The first-crawling
 * tutorial is queued at most once per command run.
 */
using System;
using Courage.Enums;
using Courage.Enums.Game.Characters;
using Courage.Sound.SoundManagers.GlobalSoundManager;
using Courage.UI.Game.Factories;
using Courage.UI.Game.Characters;
using Courage.UI.Game.Characters.Enemies;
using Courage.UI.Game.Characters.Enemies.BaseEnemy;
using Courage.UI.Game.Characters.Enemies.CommonEnemy;
using Courage.UI.Game.Characters.Enemies.CommonEnemy.States;
using DG.Tweening;
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.Commands.GenerateEnemies
{
	public class GenerateCrawling1sOnStairsCommand : GameGenerateCommonEnemiesCommand
	{
		private EEnemyType _enemyType = EEnemyType.Crawling1;
		private bool _firstCrawlingTutorialScheduled;

		public GenerateCrawling1sOnStairsCommand()
		{
			
		}
			
		#region implemented abstract members of GameGenerateObjectsCommand

		protected override EnemyController InstantiateNewObj()
		{		
			CommonEnemyController enemyContrpller = ((CommonEnemyController)Singleton<CharactersFactory>.Instance.CreateEnemy (_enemyType));
			enemyContrpller.transform.SetPosZ (View.Depths2DContainer.Girl.position.z - 0.01f);
			enemyContrpller.Init (AppModel.Instance.StaticConfigs.CharactersStaticConfig.GetInitialEnemyModel (_enemyType));
			// The attack direction is the negated generation vector, so enemies move back against
			// the direction they are spawned along.
			enemyContrpller.ApplyAttackState (new CommonEnemyAttackState.ParamsClass (Controller.Girl, -1 *Model.MovingVector));
			if (!MonoSingleton<GlobalSoundManager>.Instance.CrawlingMonsterBlades.isPlaying) 
			{
				MonoSingleton<GlobalSoundManager>.Instance.CrawlingMonsterBlades.Play ();
			}

			if (AppModel.Instance.SavableConfigs.AppSettingsSavableConfig.TutorialsOn && !AppModel.Instance.SavableConfigs.PlayerSavableConfig.Player.MapTutorialsToCompletionStatus[Enums.ETutorialType.FirsCrawling] && !_firstCrawlingTutorialScheduled) 
			{
				// The flag is set before the delayed call, so spawns within the next second do not
				// queue the tutorial again.
				_firstCrawlingTutorialScheduled = true;
				// The first-crawling tutorial is shown one second after the first spawn, but only if
				// tutorials are on and it is not yet completed, and only while the command is
				// running.
				DOVirtual.DelayedCall (1f, () =>
					{
						if (!IsRunning) 
						{
							return;
						}
						Controller.ExecuteGameTutorialCommand (new GameTutorialCommand.ParamsClass (Enums.ETutorialType.FirsCrawling));
					}, false);
			}

			return enemyContrpller;				
		}

		protected override void DestroyObj(EnemyController obj)
		{					
			// Removal goes through the factory; this generator holds no event subscriptions to
			// undo.
			Singleton<CharactersFactory>.Instance.RemoveEnemy (obj);
		}

		protected override float NextObjXOffset
		{
			get
			{
				// Spacing is random in 0.5 to 1.3 per spawn.
				return UnityEngine.Random.Range (0.5f, 1.3f);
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
				// Top and bottom are both 0.07, so all crawlers spawn at the same height.
				return 0.07f;
			}
		}

		protected override float BotPointOfSpawningRange
		{
			get
			{
				return 0.07f;
			}
		}

		protected override bool AllowToOverlayRectAreasByX
		{
			get
			{
				return true;
			}
		}
		#endregion
	}
}
