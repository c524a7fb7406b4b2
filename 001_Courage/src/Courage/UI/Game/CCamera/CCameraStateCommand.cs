using SyroLio.Core;

namespace Courage.UI.Game.CCamera
{
    /// <summary>
    /// Команда для CCamera
    /// </summary>
    public abstract class CCameraStateCommand<TInput, TResult> : StateCommandWithGetComponentController<CCameraController, TInput, TResult> 
        where TInput : class
		where TResult: class
    {
    }
} 
