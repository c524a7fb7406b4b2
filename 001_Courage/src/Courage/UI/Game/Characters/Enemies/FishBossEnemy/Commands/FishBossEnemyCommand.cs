/*
 * Base for fish boss commands. It casts Controller to FishBossEnemyController and exposes that
 * controller's view, so subclasses reach fish-boss members without casting.
 */
using Courage.UI.Game.Characters.Enemies.BaseEnemy;
namespace Courage.UI.Game.Characters.Enemies.FishBossEnemy.Commands
{
    public abstract class FishBossEnemyCommand<TInput, TResult> : EnemyStateCommand<TInput, TResult>
    {
        protected FishBossEnemyCommand()
        {
        }

        public new FishBossEnemyController Controller
        {
            get
            {
                return (FishBossEnemyController)base.Controller;
            }
        }

        public FishBossEnemyView View
        {
            get
            {
                return Controller.View;
            }
        }
    }
}
