using System;
using SyroLio.Backend.Models.Core;
using SyroLio.Core;
using SyroLio.UI;
using SyroLio.UI.Commands;
using UnityEngine;
using Courage.Domain.Services.Game;
using Courage.UI.Game.Characters.Girl;
using Random = UnityEngine.Random;
using Courage.UI.Game.Coins;
using Courage.Domain.Game;
using Courage.UI.Helpers;
using Courage.UI.Game.TankLevel;
using DG.Tweening;
using Courage.UI.Game.Commands;
using Courage.Domain.Services;
using Courage.Domain.Models;
using Courage.Network.Http.Requests;
using Courage.Network.Http.Responses;
using Courage.UI.Game.LostBottle;
using Courage.UI.Game.UI;
using Courage.Network.Codes;
using Courage.Domain;
using Courage.UI.AnalyticsSystem;
using Courage.UI.Game.Characters.Enemies.BaseEnemy;
using Courage.UI.Game.Pickups;

namespace Courage.UI.Game.Characters.Enemies.BossEnemy.AnimationStates
{
    public class BossEnemyAttackAnimationState : BossEnemyAnimationState<object[], object>
    {
        protected override void OnStart (object[] args)
        {
            base.OnStart (args);

            // Finishes only when the one-shot animation completes.
            StateMachine.Execute<PlayAnimationCommand> (new PlayAnimationCommand.Parameters (FbxAnimation, "Attack", loop: false))
                .AsyncToken.AddResponder (new Responder<StateCommand> (OnAnimationSucces));
        }

        void OnAnimationSucces (StateCommand obj)
        {
            FinishCommand ();
        }
    }
}
