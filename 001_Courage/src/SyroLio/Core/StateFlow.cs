/*
 * Transition table for a state machine. Each NextStatePair maps a finished command type to the
 * state type that follows on success and the one that follows on failure. Next looks up the
 * finished command's exact runtime type and asks the StateMachine to apply the chosen state in the
 * wrapped container. A null command, or a type with no pair, leaves the machine unchanged.
 * GameObject is forwarded from the wrapped container so that StateFlow can stand in for it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SyroLio.Core
{
    public sealed class StateFlow : IStateMachineContainer
    {
        private readonly List<NextStatePair> _stateFlow;
        private readonly IStateMachineContainer _container;
        private readonly StateMachine _stateMachine;

        public sealed class NextStatePair
        {
            public readonly Type Success;
            public readonly Type Fail;
            public readonly Type Target;

            public NextStatePair(Type target, Type success, Type fail)
            {
                this.Target = target;
                this.Success = success;
                this.Fail = fail;
            }

            /// <summary>
            /// Both outcomes lead to the same state.
            /// </summary>
            public NextStatePair(Type target, Type success)
            {
                this.Target = target;
                this.Success = success;
                this.Fail = success;
            }
        }

        public StateFlow(IStateMachineContainer container, StateMachine stateMachine)
        {
            _stateFlow = new List<NextStatePair>();
            _container = container;
            _stateMachine = stateMachine;
        }

        public void Add(NextStatePair pair)
        {
            _stateFlow.Add(pair);
        }

        public void Next(StateCommand prevState)
        {
            NextStatePair pair = null;
            if (prevState != null)
            {
                // Find returns the first pair whose Target equals the exact runtime type. Pairs
                // added later for the same type are never used, and a subclass does not match a
                // pair registered for its base type.
                pair = _stateFlow.Find(nextStatePair => nextStatePair.Target == prevState.GetType());
            }
            if (pair != null)
            {
                // FinishedWithSuccess selects the branch; with the two-argument pair, Fail equals
                // Success and both branches apply the same state.
                if (prevState.FinishedWithSuccess)
                {
                    _stateMachine.ApplyState(
                        pair.Success,
                        _container
                        );
                }
                else
                {
                    _stateMachine.ApplyState(
                        pair.Fail,
                        _container
                        );
                }
            }
        }

        public GameObject GameObject
        {
            get { return _container.GameObject; }
        }
    }
}
