/*
 * Makes a sprite flicker by tweening its material alpha to a random target over a random duration,
 * starting again each time a tween completes. The chain begins in OnStart and is killed on the
 * material in OnReleaseResources.
 */
using DG.Tweening;
using SyroLio.UI;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GeneratePuppetDecorations.Components
{
    public class SpotLightController: MGComponent
    {
        [SerializeField]
        private SpriteRenderer SpriteRenderer;
        /// <summary>
        /// Alpha targets are drawn from [FadeRandFrom, FadeRandTo], and tween durations in seconds
        /// from [FlickeringSpeedRandFrom, FlickeringSpeedRandTo].
        /// </summary>
        public float FadeRandFrom;
        public float FadeRandTo;
        public float FlickeringSpeedRandFrom;
        public float FlickeringSpeedRandTo;

        #region Overrides of MGComponent

        protected override void OnStart()
        {
            base.OnStart();

            StartFlickeringAnimation();
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            // Kills every tween on the material, which ends the self-restarting chain.
            SpriteRenderer.material.DOKill();
        }

        #endregion

        public void StartFlickeringAnimation()
        {
            RandomlyAnimateFade();
        }

        private void RandomlyAnimateFade()
        {
            float to = Random.Range(FadeRandFrom, FadeRandTo);
            // OnComplete calls this method again, so each tween schedules the next one with fresh
            // random values and the flicker runs until the tweens are killed.
            SpriteRenderer.material.DOFade(to, Random.Range(FlickeringSpeedRandFrom, FlickeringSpeedRandTo)).SetEase(Ease.InOutQuad).OnComplete(RandomlyAnimateFade);
        }
    }
}
