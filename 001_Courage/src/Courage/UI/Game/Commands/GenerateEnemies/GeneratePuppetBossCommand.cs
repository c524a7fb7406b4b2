/*
 * Puppet boss generator: X offset 1 and a fixed spawn height of -0.43, since top and bottom match.
 */
using Courage.Enums.Game.Characters;
using Courage.UI.Game.Characters.Enemies.BaseEnemy;
using Courage.UI.Game.Characters.Enemies.PuppetBossEnemy;
using UnityEngine;

namespace Courage.UI.Game.Commands.GenerateEnemies
{
	public class GeneratePuppetBossCommand : GenerateBossCommand
	{
		public GeneratePuppetBossCommand()
		{
			
		}
			
		protected override EEnemyType EnemyType
		{
			get
			{
				return EEnemyType.PuppetBoss;
			}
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
				return -0.43f;
			}
		}

		protected override float BotPointOfSpawningRange
		{
			get
			{
				return -0.43f;
			}
		}
	}
}
