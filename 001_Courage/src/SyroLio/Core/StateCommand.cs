/*
 * Layered bases for state commands. The non-generic StateCommand is a MonoCommand with an empty
 * start hook. StateCommand<TInput> takes its typed input from the first awake argument, and the
 * two-parameter form adds a result slot. Two further variants supply a controller component: one
 * is fetched from the same GameObject on first use, the other is taken from the second start
 * argument.
 */
using UnityEngine;

namespace SyroLio.Core
{
    public abstract class StateCommand<TInput> : StateCommand
    {
        protected StateCommand() { }

        public TInput Params { get; private set; }

        protected override void OnAwake(object[] args)
        {
            base.OnAwake(args);
            // With no awake arguments Params keeps its default. A first argument of another type
            // makes the cast throw.
            if(args.Length > 0)
                this.Params = (TInput) args[0];
        }
    }

    public abstract class StateCommand<TInput, TResult> : StateCommand<TInput>
    {
        protected StateCommand() { }

        public TResult Result { get; protected set; }
    }

    public class StateCommand : MonoCommand<StateCommand>
    {
        public StateCommand() { }

        protected override void OnStart(object[] args) { }

        public AsyncToken<T> GetAsyncTokenAdapter<T>() where T : StateCommand, new()
        {
            return new AsyncTokenAdapter<StateCommand, T>(this);
        }
    }

    public class StateCommandWithGetComponentController<TController, TInput, TResult> : StateCommand<TInput, TResult> where TController : MonoBehaviour  
    {
        public StateCommandWithGetComponentController() { }

        private TController _controller;
        protected TController Controller
        {
            get
            {
                // The lookup result is cached, but a null result leaves _controller null, so the
                // lookup runs again on the next access.
                if (_controller == null)
                    _controller = (TController)GetComponent(typeof(TController));
                return _controller;
            }
        }
    }

    public class StateCommandWithParamController<T, TInput, TResult> : StateCommand<TInput, TResult> where T : MonoBehaviour
    {
        public StateCommandWithParamController() { }

        protected T Controller;
        protected override void OnStart(object[] args)
        {
            base.OnStart(args);
            // The second start argument is the controller, so at least two arguments are needed;
            // the first is not read here.
            Controller = (T) args[1];
        }
    }
}
