/*
 * Base for girl state commands, giving subclasses shortcuts to the controller's view and model.
 */
using Courage.Domain.Game;
using SyroLio.Core;

namespace Courage.UI.Game.Characters.Girl
{
    public abstract class GirlStateCommand<TInput, TResult> : StateCommandWithGetComponentController<GirlController, TInput, TResult>
    {
        protected GirlView View { get { return Controller.View; } }
        protected GirlModel Model { get { return Controller.Model; } }
    }
}
