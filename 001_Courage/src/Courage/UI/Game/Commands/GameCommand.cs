/*
 * Base for game commands; it adds nothing to GameStateCommand.
 */
namespace Courage.UI.Game.Commands
{
    using SyroLio.Core;

    public abstract class GameCommand<TInput, TResult> : GameStateCommand<TInput, TResult>
    {

    }
}
