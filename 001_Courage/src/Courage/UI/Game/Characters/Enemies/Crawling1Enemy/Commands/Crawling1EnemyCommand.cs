/*
 * Base for crawling enemy commands. It casts Controller to Crawling1EnemyController and exposes
 * that controller's view, so subclasses reach crawling-specific members without casting.
 */
using Courage.UI.Game.Characters.Enemies.BaseEnemy;

namespace Courage.UI.Game.Characters.Enemies.Crawling1Enemy.Commands
{
    public abstract class Crawling1EnemyCommand<TInput, TResult> : EnemyStateCommand<TInput, TResult>
    {
        protected Crawling1EnemyCommand()
        {
        }

        public new Crawling1EnemyController Controller
        {
            get
            {
                return (Crawling1EnemyController)base.Controller;
            }
        }

        public Crawling1EnemyView View
        {
            get
            {
                return Controller.View;
            }
        }
    }
}
