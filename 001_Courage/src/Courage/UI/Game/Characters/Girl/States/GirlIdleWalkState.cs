/*
 * On awake, starts the walk animation, runs the infinite move-down-stairs command on the
 * controller's state machine, and logs the state name.
 */
using System;
using Courage.UI.Game.Characters.Girl;
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.Characters.Girl.States
{
    public class GirlIdleWalkState : GirlState<object[], object>
    {
        protected override void OnAwake(object[] args)
        {
            base.OnAwake(args);

            View.PlayWalkAnimation();

            Controller.StateMachine.Execute<Commands.GirlInfiniteMoveDownOnStairsCommand>();

            MonoLog.Log(MonoLogChannel.Core, String.Format("GirlIdleWalkState"));
        }
    }
}
