/*
 * Base for puppet boss animation states, exposing the view as PuppetBossEnemyView. The cast throws
 * if the state is applied to another view.
 */
using Courage.UI.Game.Characters.Enemies.BossEnemy.AnimationStates;
using DG.Tweening;
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.Characters.Enemies.PuppetBossEnemy.AnimationStates
{
    public abstract class PuppetBossEnemyAnimationState<TInput, TResult> : BossEnemyAnimationState<TInput, TResult>
    {
        public new PuppetBossEnemyView Controller
        {
            get { return (PuppetBossEnemyView) base.Controller; }
        }
    }
}
