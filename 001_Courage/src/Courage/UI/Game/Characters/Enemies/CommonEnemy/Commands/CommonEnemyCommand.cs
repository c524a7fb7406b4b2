/*
 * Base for common enemy commands: it narrows Controller to CommonEnemyController and exposes that
 * controller's CommonEnemyView as View.
 */
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.Characters.Enemies.CommonEnemy.Commands
{
    public abstract class CommonEnemyCommand<TInput, TResult>
        : BaseEnemy.EnemyStateCommand<TInput, TResult>
    {
        #region Properties

        public new CommonEnemyController Controller => (CommonEnemyController) base.Controller;

        public CommonEnemyView View => Controller.View;

        #endregion
    }
}
