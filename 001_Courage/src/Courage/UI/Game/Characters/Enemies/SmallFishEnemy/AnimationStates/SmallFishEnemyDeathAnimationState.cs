/*
 * Death animation for the small fish. Over one random duration of 0.8 to 1.3 s it turns the fish
 * fully white, dissolves it and fades its shine sprite, and it plays the burning sound. The
 * dissolve tween's completion finishes the state.
 */
using System;
using Courage.Sound.SoundManagers.GlobalSoundManager;
using Courage.UI.Game.Characters.Enemies.CommonEnemy;
using DG.Tweening;
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.Characters.Enemies.SmallFishEnemy.AnimationStates
{
    public class SmallFishEnemyDeathAnimationState : CommonEnemyAnimationState<object[],object>
    {
        private Tweener _whiteColorAmountAnimator;
        private Tweener _dissolveAnimator;

        protected SmallFishEnemyView Controller
        {
            get { return (SmallFishEnemyView) base.Controller; }
        }
        
        protected override void OnStart(object[] args)
        {
            base.OnStart(args);

            float animationDuration = UnityEngine.Random.Range(0.8f, 1.3f);
            
            // Starts from the current whiteness, which damage may already have raised, so a partly
            // white fish only covers the rest.
            _whiteColorAmountAnimator = DOTween.To(x => Controller.WhiteColorController.Amount = x,
                Controller.WhiteColorController.Amount,
                1f,
                animationDuration);

            _dissolveAnimator = DOTween.To(x => Controller.WhiteColorController.DissolveAmount = x, 0f, 1f, animationDuration)
                .OnComplete(() => FinishCommand());
            
            Controller.Shining.DOFade(0f, animationDuration);
            MonoSingleton<GlobalSoundManager>.Instance.BurningEnemies.Play();
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            
            // Kill(true) jumps each tween to its end value. A state released early therefore still
            // leaves the fish fully white and dissolved, and the dissolve tween also fires its
            // OnComplete.
            _whiteColorAmountAnimator.Kill(true);
            _dissolveAnimator.Kill(true);
        }
    }
}
