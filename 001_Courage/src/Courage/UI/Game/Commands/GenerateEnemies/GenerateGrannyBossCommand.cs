/*
 * Granny boss generator: X offset 1 and a fixed spawn height of -0.29, since top and bottom are
 * equal.
 */
using Courage.Enums.Game.Characters;
using Courage.UI.Game.Characters.Enemies.BaseEnemy;

namespace Courage.UI.Game.Commands.GenerateEnemies
{
	public class GenerateGrannyBossCommand : GenerateBossCommand
	{
		public GenerateGrannyBossCommand()
		{
			
		}

		protected override EEnemyType EnemyType
		{
			get
			{
				return EEnemyType.GrannyBoss;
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
				return -0.29f;
			}
		}

		protected override float BotPointOfSpawningRange
		{
			get
			{
				return -0.29f;
			}
		}
	}
}
