/*
 * Base for boss states: it narrows Controller to BossEnemyController and exposes that controller's
 * BossEnemyView as View, in the same way as BossEnemyCommand.
 */
using Courage.UI.Game.Characters.Enemies.BaseEnemy;
using UnityEngine;

namespace Courage.UI.Game.Characters.Enemies.BossEnemy.States
{
    public abstract class BossEnemyState<TInput, TResult>
        : EnemyStateCommand<TInput, TResult>
    {
        #region Properties

        public new BossEnemyController Controller => (BossEnemyController) base.Controller;

        public BossEnemyView View => Controller.View;

        #endregion
    }
}
