/*
 * Base for granny boss animation states. Its Controller is the state's view cast to
 * GrannyBossEnemyView, and the cast throws for any other view type.
 */
using Courage.UI.Game.Characters.Enemies.BossEnemy.AnimationStates;

namespace Courage.UI.Game.Characters.Enemies.GrannyBossEnemy.AnimationStates
{
    public abstract class GrannyBossEnemyAnimationState<TInput, TResult> : BossEnemyAnimationState<TInput, TResult>
    {
        protected GrannyBossEnemyAnimationState()
        {
        }

        public new GrannyBossEnemyView Controller
        {
            get
            {
                return (GrannyBossEnemyView)base.Controller;
            }
        }
    }
}
