/*
 * Plays the "Attack" clip once on the view's Animation through the animation state machine, and
 * finishes this state when that play command responds. No other path here calls FinishCommand, so
 * the state stays active until that response arrives.
 */
using System;
using SyroLio.Core;
using SyroLio.UI;
using SyroLio.UI.Commands;
using UnityEngine;
using Courage.UI.Game.Characters.Girl;
using Random = UnityEngine.Random;
using Courage.Domain.Game;
using DG.Tweening;
using Courage.UI.Game.Commands;
using Courage.Domain;
using Courage.UI.Game.Characters.Enemies.BaseEnemy;

namespace Courage.UI.Game.Characters.Enemies.BossEnemy.AnimationStates
{
    public class BossEnemyAttackAnimationState : BossEnemyAnimationState<object[], object>
    {
        protected override void OnStart (object[] args)
        {
            base.OnStart (args);

            StateMachine.Execute<PlayAnimationCommand> (new PlayAnimationCommand.Parameters (FbxAnimation, "Attack", loop: false))
                .AsyncToken.AddResponder (new Responder<StateCommand> (OnAnimationSucces));
        }

        void OnAnimationSucces (StateCommand obj)
        {
            FinishCommand ();
        }
    }
}
