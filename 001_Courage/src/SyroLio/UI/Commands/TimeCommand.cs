/*
 * Waits for a delay and then finishes with success. The delay is the first arg and may be of any
 * type Convert.ToSingle accepts, such as int or double.
 */
using SyroLio.Core;
using System;

namespace SyroLio.UI.Commands
{
    public class TimeCommand : StateCommand
    {
        protected override void OnStart(object[] args)
        {
            base.OnStart(args);
            ScheduleUpdate(Convert.ToSingle(args[0]), false);
        }

        protected override void OnScheduledUpdate()
        {
            base.OnScheduledUpdate();
            FinishCommand(true);
        }
    }
}
