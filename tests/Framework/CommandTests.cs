/*
 * Exercises the command framework through two kinds of fixtures. A counting MonoCommand finishes
 * itself on its third update, and it is run on its own object, on a given target and on an
 * inactive target, checking its callbacks and its responders' results and faults. A small
 * container wires a StateMachine to a StateFlow, so the tests can see whether finishing a state
 * hands control on to the flow or applying a state cuts that hand-off short. Time advances only
 * through Run, and most tests end by asserting that nothing was logged as an error.
 */
using System;
using SyroLio.Core;
using UnityEngine;
using Xunit;

namespace Courage.Tests.Framework
{
    public sealed class CommandTests : EngineTest
    {
        sealed class Counter : MonoCommand<Counter>
        {
            public object[] AwakeArgs;
            public int Awakes, Starts, Updates;
            protected override void OnAwake(object[] args) { Awakes++; AwakeArgs = args; }
            protected override void OnStart(object[] args) { Starts++; }
            /// <summary>
            /// Pre-increment means FinishCommand runs inside the third update, so a command that
            /// ran to the end reports exactly Updates == 3.
            /// </summary>
            protected override void OnUpdate() { if (++Updates == 3) FinishCommand(); }
        }

        [Fact]
        public void Command_RunsItsLifecycleAndAnswersItsResponders()
        {
            // With no target the command lives on its own GameObject, which the test keeps in own
            // and later expects destroyed once the command finishes.
            var command = MonoCommand.Execute<Counter>("go");
            Assert.Equal(new object[] { "go" }, command.AwakeArgs);
            int results = 0, faults = 0;
            // The first callback counts results and the second counts faults; a normal finish
            // should reach only the first.
            command.AsyncToken.AddResponder(new Responder<Counter>(c => results++, c => faults++));
            GameObject own = command.gameObject;
            Run(1f);
            // After one second: one start, three updates, one result and no fault.
            Assert.Equal((1, 3, 1, 0), (command.Starts, command.Updates, results, faults));
            Assert.True(own == null);
            Assert.Empty(Errors);
        }

        [Fact]
        public void Terminate_FiresOnlyFaultsOnceAndKeepsTheTarget()
        {
            var target = new GameObject("target");
            var command = MonoCommand.ExecuteOn<Counter>(target);
            int results = 0, faults = 0;
            // This overload registers only a result callback, so after Terminate it must stay
            // silent.
            command.AsyncToken.AddResponder(c => results++);
            command.AsyncToken.AddResponder(new Responder<Counter>(c => results++, c => faults++));
            // Terminate is called twice on purpose: the assertions expect a single fault, no
            // result and no update, and the target object must survive with the Counter component
            // gone.
            command.Terminate();
            command.Terminate();
            Run(0.1f);
            Assert.Equal((0, 1, 0), (results, faults, command.Updates));
            Assert.True(target != null);
            Assert.Null(target.GetComponent<Counter>());
            Assert.Empty(Errors);
        }

        [Fact]
        public void CommandOnInactiveTarget_AwakesOnceAndStartsWhenActivated()
        {
            var target = new GameObject("target");
            target.SetActive(false);
            // The 7 arrives as the awake arguments, checked at the end against AwakeArgs.
            var command = MonoCommand.ExecuteOn<Counter>(target, 7);
            Run(0.1f);
            // On an inactive target, awake runs at once but start waits; after SetActive(true),
            // start runs once and awake is not repeated.
            Assert.Equal((1, 0), (command.Awakes, command.Starts));
            target.SetActive(true);
            Run(0.1f);
            Assert.Equal((1, 1), (command.Awakes, command.Starts));
            Assert.Equal(new object[] { 7 }, command.AwakeArgs);
        }

        sealed class Step : StateCommand<bool>
        {
            /// <summary>
            /// Finishes with its bool parameter, so the value passed to ApplyState decides the
            /// outcome the flow sees.
            /// </summary>
            protected override void OnUpdate() { FinishCommand(Params); }
        }

        sealed class Done : StateCommand { }

        sealed class Failed : StateCommand { }

        sealed class Idle : StateCommand { }

        sealed class Flow : IStateMachineContainer
        {
            public readonly StateMachine Machine;
            /// <summary>
            /// Counts calls to Next before they reach the StateFlow, letting a test tell whether a
            /// finished state handed control on.
            /// </summary>
            public int HandedOn;
            readonly StateFlow _flow;

            public Flow()
            {
                GameObject = new GameObject("flow");
                Machine = new StateMachine(this);
                _flow = new StateFlow(this, Machine);
                // Step is followed by Done on success and by Failed otherwise, as the theory below
                // checks for true and false.
                _flow.Add(new StateFlow.NextStatePair(typeof(Step), typeof(Done), typeof(Failed)));
            }

            public GameObject GameObject { get; private set; }

            public void Next(StateCommand previousState)
            {
                HandedOn++;
                _flow.Next(previousState);
            }
        }

        [Theory]
        [InlineData(true, typeof(Done))]
        [InlineData(false, typeof(Failed))]
        public void StateFlow_AppliesTheNextStateForTheOutcome(bool success, Type next)
        {
            var flow = new Flow();
            flow.Machine.ApplyState<Step>(success);
            Run(0.2f);
            Assert.IsType(next, flow.Machine.State);
            Assert.Empty(Errors);
        }

        [Fact]
        public void ApplyState_EndsTheStateAndItsCommandsWithoutFollowingTheFlow()
        {
            var flow = new Flow();
            var step = flow.Machine.ApplyState<Step>(true);
            var sub = flow.Machine.Execute<Idle>();
            // Applying Idle replaces Step directly; the assertions expect HandedOn to stay 0, Step
            // neither running nor successful, and the sub-command stopped.
            var idle = flow.Machine.ApplyState<Idle>();
            Run(0.2f);
            Assert.Same(idle, flow.Machine.State);
            Assert.Equal(0, flow.HandedOn);
            Assert.False(step.IsRunning || step.FinishedWithSuccess || sub.IsRunning);
            Assert.Empty(Errors);
        }
    }
}
