/*
 * Shared abstract base for enemy generators that spawn EnemyController objects just beyond the
 * camera's right edge. KillEnemies does nothing by default and is overridden only by the flying
 * generator. ParamsClass passes the first spawn X and whether the first spawn also gets
 * NextObjXOffset.
 */
using Courage.Enums;
using Courage.UI.Game.Factories;
using Courage.UI.Game.Characters;
using Courage.UI.Game.Characters.Enemies;
using Courage.UI.Game.Characters.Enemies.BaseEnemy;


namespace Courage.UI.Game.Commands.GenerateEnemies
{
	public abstract class GameGenerateCommonEnemiesCommand :GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<EnemyController>
	{
		protected GameGenerateCommonEnemiesCommand()
		{
			
		}

		public virtual void KillEnemies()
		{
		}

		public new class ParamsClass : GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<EnemyController>.ParamsClass
		{
			public ParamsClass(float firstSpawnPosX, bool firstSpawnWithNextObjXOffset) : base(firstSpawnPosX, firstSpawnWithNextObjXOffset)
			{
			}
		}
	}
}
