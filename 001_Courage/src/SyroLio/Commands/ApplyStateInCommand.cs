/*
 * Applies a state type to a state machine after a delay. The args hold the machine, the type and a
 * boxed float delay, and the scheduled update then calls ApplyState.
 */
using SyroLio.Core;
using UnityEngine;

namespace SyroLio.Commands
{
    public sealed class ApplyStateInCommand : StateCommand
    {
        private System.Type _type;
        private StateMachine _sm;

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);
            this._type = (System.Type)args[1];
            this._sm = (StateMachine)args[0];
            this.ScheduleUpdate((float)args[2], false);
        }

        protected override void OnScheduledUpdate()
        {
            base.OnScheduledUpdate();
            this._sm.ApplyState(this._type);
        }
    }
}
