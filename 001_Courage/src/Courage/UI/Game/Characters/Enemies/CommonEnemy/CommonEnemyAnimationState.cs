/*
 * Base for common enemy animation states; its Controller is narrowed to CommonEnemyView, the view
 * that owns the animations.
 */
using DG.Tweening;
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.Characters.Enemies.CommonEnemy
{
    public abstract class CommonEnemyAnimationState<TInput, TResult>
        : BaseEnemy.EnemyAnimationState<TInput, TResult>
    {
        #region Properties

        public new CommonEnemyView Controller => (CommonEnemyView) base.Controller;

        #endregion
    }
}
