/*
 * Burns the flying enemy away over a random duration between 0.8 and 1.3 s. The white amount
 * tweens from its current value to 1 in half that time, and dissolve tweens from 0 to 1 over the
 * full time. When the dissolve completes, the state finishes with true. On release both tweens are
 * killed and both shader values reset to 0.
 */
using Courage.UI.Game.Characters.Enemies.CommonEnemy;
using UnityEngine;
using DG.Tweening;
using SyroLio.Core;
using Courage.Sound.SoundManagers.GlobalSoundManager;

namespace Courage.UI.Game.Characters.Enemies.Flying1Enemy.AnimationStates
{
    public class Flying1EnemyDeathAnimationState : CommonEnemyAnimationState<object[], object>
    {
        private Tweener _whiteColorAmountAnimator;
        private Tweener _dissolveAnimator;

        public Flying1EnemyDeathAnimationState()
        {
        }

        protected new Flying1EnemyView Controller
        {
            get
            {
                return (Flying1EnemyView)base.Controller;
            }
        }

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);

            // Example: a duration of 1.0 makes the enemy fully white after 0.5 s and fully
            // dissolved after 1.0 s.
            var animationDuration = Random.Range(0.8f, 1.3f);
            _whiteColorAmountAnimator = DOTween.To(x => Controller.WhiteColorController.Amount = x,
                Controller.WhiteColorController.Amount, 1, animationDuration * 0.5f);
            _dissolveAnimator = DOTween.To(x => Controller.WhiteColorController.DissolveAmount = x,
                0, 1, animationDuration).OnComplete(() => FinishCommand(true));
            GlobalSoundManager.Instance.BurningEnemies.Play();
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            _whiteColorAmountAnimator.Kill(true);
            _dissolveAnimator.Kill(true);
            // These are the same zero values Flying1EnemyController.OnCreateFromPool sets, so a
            // reused enemy starts unburnt.
            Controller.WhiteColorController.Amount = 0;
            Controller.WhiteColorController.DissolveAmount = 0;
        }
    }
}
