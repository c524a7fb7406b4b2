/*
 * Routes moving and attacking to the fish-specific commands, relays the girl jumping over the fish
 * as an event, and removes the fish through CharactersFactory. SelfDestroyAfterDelay starts a 15 s
 * removal timer. If the fish dies while that timer runs, removal happens at once. SelfDestroy
 * resets the view's whiteness, dissolve, shine and scale tween before the fish is removed.
 */
using System;
using Courage.UI.Game.Characters.Enemies.BaseEnemy;
using Courage.UI.Game.Characters.Enemies.CommonEnemy;
using Courage.UI.Game.Characters.Enemies.SmallFishEnemy.Commands;
using Courage.UI.Game.Characters.Girl;
using Courage.UI.Game.Factories;
using DG.Tweening;
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.Characters.Enemies.SmallFishEnemy
{
    public class SmallFishEnemyController : CommonEnemyController
    {
        public new SmallFishEnemyView View
        {
            get { return (SmallFishEnemyView) base.View; }
        }
        
        private Tween _selfDestroyAfterDelayTween;
        public event Action OnJumpedOverByGirlEvent;

        public override void OnCreateFromPool()
        {
            base.OnCreateFromPool();
            
            // Removed before it is added, so a fish that went back to the pool by a route other
            // than SelfDestroy still holds one subscription.
            OnDie -= OnDie_Handler;
            OnDie += OnDie_Handler;
        }

        public void NotifyJumpedOverByGirl()
        {
            ActionUtils.SafeInvoke(OnJumpedOverByGirlEvent);
        }

        /// <summary>
        /// walkingVector is not used. Only the target is passed to the command.
        /// </summary>
        public override StateCommand ExecuteEnemyMoveToTargetCommand(Vector3 walkingVector, GirlController target)
        {
            return StateMachine.Execute<SmallFishEnemyMoveToTargetCommand>(new SmallFishEnemyMoveToTargetCommand.ParamsClass(target));
        }

        public override StateCommand ExecuteEnemyAttemptingToAttackCommand()
        {
            return StateMachine.Execute<SmallFishEnemyAttemptingToAttackCommand>();
        }

        /// <summary>
        /// Acts only while the removal timer is still playing. It kills the timer without
        /// completing it, so the timer's own SelfDestroy call never runs, and then removes the fish
        /// now. Otherwise it does nothing.
        /// </summary>
        private void OnDie_Handler(EnemyController obj)
        {
            if (_selfDestroyAfterDelayTween != null && _selfDestroyAfterDelayTween.IsPlaying())
            {
                _selfDestroyAfterDelayTween.Kill(false);
                SelfDestroy();
            }
        }
        
        public void SelfDestroyAfterDelay()
        {
            _selfDestroyAfterDelayTween = DOVirtual.DelayedCall(15f, SelfDestroy);
        }

        private void SelfDestroy()
        {
            OnDie -= OnDie_Handler;
            
            View.DestroyTweeners();
            
            // Restores the look that damage and death changed, so a fish reused from the pool
            // starts unwhitened, undissolved and with a white, unfaded shine.
            View.WhiteColorController.Amount = 0f;
            View.WhiteColorController.DissolveAmount = 0f;
            
            View.Shining.DOKill(false);
            View.Shining.color = Color.white;
            
            Singleton<CharactersFactory>.Instance.RemoveEnemy(this);
        }
     }
}
