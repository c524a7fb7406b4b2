/*
 * Plays the boss death animation. 0.2 s after start it turns on the flames object. Over 5 s a
 * tween drives DissolveAmount from 0 to 1, and the animation command finishes when that tween
 * completes. Releasing resources kills the tween.
 */
using Courage.UI.Game.Characters.Enemies.CommonEnemy;
using DG.Tweening;
using SyroLio.Core;
using SyroLio.UI.Commands;
using UnityEngine;

namespace Courage.UI.Game.Characters.Enemies.BossEnemy.AnimationStates
{
    public class BossEnemyDeathAnimationState : BossEnemyAnimationState<object[], object>
    {
        #region Fields

        protected Tweener DissolveTweener;

        #endregion

        #region Class Methods

        protected override void OnStart(params object[] args)
        {
            base.OnStart(args);

            StartAnimation();
        }

        protected virtual void StartAnimation()
        {
            DOVirtual.DelayedCall(0.2f, () => { Controller.GoFlamesEffects.SetActive(true); });
            DissolveTweener = DOTween.To(x => { Controller.DissolveAmount = x; }, 0f, 1f, 5f)
                .OnComplete(() => { FinishCommand(); });
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            // Kill(true) completes the tween before killing it, so its OnComplete callback can
            // still run during release.
            DissolveTweener.Kill(true);
        }

        #endregion
    }
}
