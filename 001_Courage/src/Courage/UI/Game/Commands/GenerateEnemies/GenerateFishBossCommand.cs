/*
 * Fish boss generator that, after the shared boss spawn, gives the boss the direction for its
 * small fishes. That direction is the negated generation vector. The boss uses X offset 1 and a
 * fixed spawn height of 0.948.
 */
using Courage.Enums.Game.Characters;
using Courage.UI.Game.Characters.Enemies.BaseEnemy;
using Courage.UI.Game.Characters.Enemies.FishBossEnemy;
using UnityEngine;

namespace Courage.UI.Game.Commands.GenerateEnemies
{
	public class GenerateFishBossCommand : GenerateBossCommand
	{
		public GenerateFishBossCommand()
		{
			
		}


		protected override EEnemyType EnemyType
		{
			get
			{
				return EEnemyType.FishBoss;
			}
		}

		protected override EnemyController InstantiateNewObj()
		{
			EnemyController enemyContrpller = base.InstantiateNewObj ();
			// The base method always returns a boss here, and the cast assumes the factory builds
			// a FishBossEnemyController for EnemyType FishBoss.
			if (enemyContrpller != null) {
				FishBossEnemyController fishBossEnemyController = (FishBossEnemyController)enemyContrpller;
				fishBossEnemyController.MovingVectorForSmallFishes = -1 * Model.MovingVector;
			}
			return enemyContrpller;
		}

		protected override float NextObjXOffset
		{
			get
			{
				return 1;
			}
		}

		protected override float TopPointOfSpawningRange
		{
			get
			{
				return 0.948f;
			}
		}

		protected override float BotPointOfSpawningRange
		{
			get
			{
				return 0.948f;
			}
		}
	}
}
