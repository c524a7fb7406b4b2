/*
 * Hospital boss generator: X offset 1 and a fixed spawn height of 1.05, since top and bottom are
 * equal.
 */
using Courage.Enums.Game.Characters;
using Courage.UI.Game.Characters.Enemies.BaseEnemy;

namespace Courage.UI.Game.Commands.GenerateEnemies
{
	public class GenerateHospitalBossCommand : GenerateBossCommand
	{
		public GenerateHospitalBossCommand()
		{
			
		}

		protected override EEnemyType EnemyType
		{
			get
			{
				return EEnemyType.HospitalBoss;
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
				return 1.05f;
			}
		}

		protected override float BotPointOfSpawningRange
		{
			get
			{
				return 1.05f;
			}
		}
	}
}
