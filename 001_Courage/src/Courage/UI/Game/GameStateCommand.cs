/*
 * Base for the game scene's state commands, giving them shortcuts to the owning controller's view
 * and model.
 */
using SyroLio.Core;

namespace Courage.UI.Game
{
    public abstract class GameStateCommand<TInput, TResult> : StateCommandWithGetComponentController<GameSceneController, TInput, TResult>
    {
        protected GameView View { get { return Controller.View; } }
        protected GameModel Model { get { return Controller.Model; } }
    }
}
