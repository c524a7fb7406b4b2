/*
 * Base for small fish commands. It exposes the controller as SmallFishEnemyController and its view
 * as SmallFishEnemyView, and the cast throws on other controllers.
 */
using Courage.UI.Game.Characters.Enemies.BaseEnemy;
using SyroLio.Core;

namespace Courage.UI.Game.Characters.Enemies.SmallFishEnemy.Commands
{
    public abstract class SmallFishEnemyCommand<TInput, TResult> : EnemyStateCommand<TInput,TResult>
    {
        public new SmallFishEnemyController Controller
        {
            get { return (SmallFishEnemyController) base.Controller; }
        }

        public SmallFishEnemyView View
        {
            get { return Controller.View; }
        }
    }
}
