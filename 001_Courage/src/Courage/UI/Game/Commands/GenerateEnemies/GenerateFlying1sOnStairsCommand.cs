/*
 * Spawns Flying1 enemies toward the girl, with spacing and height chosen by the generation
 * environment in ParamsClass. Common spawns close together (0.05 to 0.2) over heights 0.4 to 0.9.
 * Boss spawns farther apart (0.3 to 0.7) over heights 0.4 to 0.7. Each enemy's death queues its
 * delayed removal from the list. DestroyObj undoes that subscription, removes the enemy through
 * the factory and resets two white-color values to 0. KillEnemies deals each listed enemy damage
 * equal to its current health.
 */
using System;
using Courage.Enums.Game.Characters;
using Courage.UI.Game.Characters;
using Courage.UI.Game.Factories;
using Courage.UI.Game.Characters.Enemies;
using Courage.UI.Game.Characters.Enemies.BaseEnemy;
using Courage.UI.Game.Characters.Enemies.CommonEnemy;
using Courage.UI.Game.Characters.Enemies.CommonEnemy.States;
using Courage.UI.Game.Characters.Enemies.Flying1Enemy;
using Courage.Sound.SoundManagers.GlobalSoundManager;
using SyroLio.Core;

namespace Courage.UI.Game.Commands.GenerateEnemies
{
	public class GenerateFlying1sOnStairsCommand :GameGenerateCommonEnemiesCommand
	{
		/// <summary>
		/// Boss is the mode for spawning alongside a boss fight; Common is the normal mode.
		/// </summary>
		public enum EGenerationEnvironmentType
		{
			Common,
			Boss
		}

		private EEnemyType _enemyType = EEnemyType.Flying1;

		public GenerateFlying1sOnStairsCommand()
		{
			
		}

		/// <summary>
		/// Params must be this class's ParamsClass, or the cast throws when spacing or height is
		/// read.
		/// </summary>
		public ParamsClass CastedParams
		{
			get
			{
				return (ParamsClass)Params;
			}
		}

		#region implemented abstract members of GameGenerateObjectsCommand

		protected override EnemyController InstantiateNewObj()
		{		
			CommonEnemyController enemyContrpller = ((Flying1EnemyController)Singleton<CharactersFactory>.Instance.CreateEnemy (_enemyType));
			enemyContrpller.transform.SetPosZ (View.Depths2DContainer.Girl.position.z - 0.01f);
			enemyContrpller.Init (AppModel.Instance.StaticConfigs.CharactersStaticConfig.GetInitialEnemyModel (_enemyType));
			enemyContrpller.ApplyAttackState (new CommonEnemyAttackState.ParamsClass (Controller.Girl, -1 *Model.MovingVector));
			enemyContrpller.OnDie += OnObjDie;
			// At most two flapping sounds play at once: the first free one is started, and if both
			// are busy nothing plays.
			if (!MonoSingleton<GlobalSoundManager>.Instance.FlappingWing1.isPlaying) 
			{
				MonoSingleton<GlobalSoundManager>.Instance.FlappingWing1.Play ();
			} else if (!MonoSingleton<GlobalSoundManager>.Instance.FlappingWing2.isPlaying) 
			{
				MonoSingleton<GlobalSoundManager>.Instance.FlappingWing2.Play ();
			}
			return enemyContrpller;				
		}

		private void OnObjDie(EnemyController obj)
		{
			// The dead enemy is not destroyed here; removal from the list is queued through
			// DelayedRemoveObjFromList.
			DelayedRemoveObjFromList (obj);
		}

		protected override void DestroyObj(EnemyController obj)
		{					
			Flying1EnemyController flying1EnemyController = (Flying1EnemyController)obj;
			flying1EnemyController.OnDie-= OnObjDie;
			Singleton<CharactersFactory>.Instance.RemoveEnemy (obj);
			// Both white-color values are set to 0 after the factory removal.
			flying1EnemyController.View.WhiteColorController.Amount = 0;
			flying1EnemyController.View.WhiteColorController.DissolveAmount = 0;
		}

		protected override float NextObjXOffset
		{
			get
			{
				if (CastedParams.GenerationEnvironmentType == EGenerationEnvironmentType.Common) 
				{
					return UnityEngine.Random.Range (0.05f, 0.2f);
				} else 
				{
					return UnityEngine.Random.Range (0.3f, 0.7f);
				}
			}
		}

		protected override float TopPointOfSpawningRange
		{
			get
			{
				if (CastedParams.GenerationEnvironmentType == EGenerationEnvironmentType.Common) 
				{
					return 0.9f;
				} else 
				{
					return 0.7f;
				}
			}
		}

		protected override float BotPointOfSpawningRange
		{
			get
			{
				return 0.4f;
			}
		}

		protected override bool AllowToOverlayRectAreasByX
		{
			get
			{
				return true;
			}
		}


		public new class ParamsClass :GameGenerateCommonEnemiesCommand.ParamsClass
		{
			public readonly EGenerationEnvironmentType GenerationEnvironmentType;
			public ParamsClass(
				float firstSpawnPosX, 
				bool firstSpawnWithNextObjXOffset,
				EGenerationEnvironmentType generationEnvironmentType
			) : base (firstSpawnPosX, firstSpawnWithNextObjXOffset)
			{
				GenerationEnvironmentType = generationEnvironmentType;
			}
		}
		#endregion


		public override void KillEnemies()
		{
			base.KillEnemies ();
			foreach (EnemyController item in LstObjsContainer)
			{
				// Damage equal to current health is passed to each enemy, using each one's own
				// value.
				item.RecieveDamage (item.Model.Health);
			}
		}
	}
}
