/*
 * Base for fish boss animation states. Its Controller is the state's view cast to
 * FishBossEnemyView, and the cast throws for any other view type.
 */
using Courage.UI.Game.Characters.Enemies.BossEnemy.AnimationStates;

namespace Courage.UI.Game.Characters.Enemies.FishBossEnemy.AnimationStates
{
    public abstract class FishBossEnemyAnimationState<TInput, TResult> : BossEnemyAnimationState<TInput, TResult>
    {
        protected FishBossEnemyAnimationState()
        {
        }

        public new FishBossEnemyView Controller
        {
            get
            {
                return (FishBossEnemyView)base.Controller;
            }
        }
    }
}
