using System;
using System.Collections.Generic;

namespace SyroLio.Core
{
    /// <summary>
    /// Holds one running state. Applying a state terminates the current one; a state that ends by
    /// itself clears State and hands on to its container's Next. Commands started with Execute
    /// belong to the current state and are terminated when it ends.
    /// </summary>
    public class StateMachine
    {
        private readonly IStateMachineContainer _container;
        private readonly List<MonoCommand> _stateCommands = new List<MonoCommand>();

        public StateMachine(IStateMachineContainer container)
        {
            _container = container;
        }

        public event Action<StateMachine> Changed;

        public StateCommand State { get; private set; }

        public T ApplyState<T>(params object[] args) where T : StateCommand
        {
            return (T)ApplyState(typeof(T), _container, args);
        }

        public T ApplyStateIfNotApplied<T>(params object[] args) where T : StateCommand
        {
            if (State != null && State.GetType() == typeof(T))
                return (T)State;
            return ApplyState<T>(args);
        }

        public StateCommand ApplyState(Type stateType)
        {
            return ApplyState(stateType, _container, new object[0]);
        }

        public StateCommand ApplyState(Type stateType, IStateMachineContainer container)
        {
            return ApplyState(stateType, container, new object[0]);
        }

        public T Execute<T>(params object[] args) where T : StateCommand
        {
            _stateCommands.RemoveAll(command => command == null || !command.IsRunning);
            var result = MonoCommand.ExecuteOn<T>(_container.GameObject, args);
            _stateCommands.Add(result);
            return result;
        }

        private StateCommand ApplyState(Type stateType, IStateMachineContainer container, object[] args)
        {
            // A state's fault handler may apply another state; that one is ended as well.
            while (State != null)
            {
                var previous = State;
                State = null;
                TerminateStateCommands();
                previous.Terminate(false);
            }

            var state = (StateCommand)MonoCommand.ExecuteOn(stateType, container.GameObject, args, command =>
            {
                State = (StateCommand)command;
                State.AsyncToken.AddResponder(new Responder<StateCommand>(
                    s => OnStateEnded(s, container), s => OnStateEnded(s, container)));
            });

            if (Changed != null)
                Changed(this);
            return state;
        }

        private void OnStateEnded(StateCommand state, IStateMachineContainer container)
        {
            // A state replaced by ApplyState is no longer current and hands on nothing.
            if (!ReferenceEquals(state, State))
                return;
            State = null;
            TerminateStateCommands();
            container.Next(state);
        }

        private void TerminateStateCommands()
        {
            var commands = _stateCommands.ToArray();
            _stateCommands.Clear();
            foreach (var command in commands)
            {
                if (command != null)
                    command.Terminate(false);
            }
        }
    }
}
