/*
 * Base for crawling enemy animation states. Its Controller is the state's view cast to
 * Crawling1EnemyView, and the cast throws for any other view type.
 */
using Courage.UI.Game.Characters.Enemies.BaseEnemy;

namespace Courage.UI.Game.Characters.Enemies.Crawling1Enemy
{
    public abstract class Crawling1EnemyAnimationState<TInput, TResult> : EnemyAnimationState<TInput, TResult>
    {
        protected Crawling1EnemyAnimationState()
        {
        }

        public new Crawling1EnemyView Controller
        {
            get
            {
                return (Crawling1EnemyView)base.Controller;
            }
        }
    }
}
