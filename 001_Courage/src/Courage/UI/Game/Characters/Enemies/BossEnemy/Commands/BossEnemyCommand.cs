/*
 * Base for boss commands: it narrows Controller to BossEnemyController and exposes that
 * controller's BossEnemyView as View.
 */
using Courage.UI.Game.Characters.Enemies.BaseEnemy;
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.Characters.Enemies.BossEnemy.Commands
{
	public abstract class BossEnemyCommand<TInput, TResult>
		: EnemyStateCommand<TInput, TResult>
	{
		#region Properties

		public new BossEnemyController Controller => (BossEnemyController) base.Controller;

		public BossEnemyView View => Controller.View;

		#endregion
	}
}
