/*
 * Drifts a sprite's transform back and forth along X and Y on two independent, endlessly chained
 * tweens. It can fade the sprite in, and after a set lifetime it ends the command, fading out
 * first when fading is enabled. OnAwake picks a random starting direction for each axis and jumps
 * straight to a first random offset. Each tween then eases toward an offset on the opposite side
 * and, when it completes, starts the next one with the sign flipped again. Only the change in
 * offset since the last update is added to the position, so the sprite wanders around wherever it
 * already sits.
 */
using DG.Tweening;
using UnityEngine;

namespace Courage.UI.Game.Components
{
    public class GrannyTumanBehaviourCommand : SyroLio.Core.StateCommand<GrannyTumanBehaviourCommand.ParamsClass, object>
    {
        /// <summary>
        /// Immutable settings read through Params. Each axis has an amplitude range and a per-swing
        /// duration range, and both are sampled again for every swing.
        /// </summary>
        public class ParamsClass
        {
            public readonly SpriteRenderer SpriteRenderer;

            public readonly float DeltaXRandFrom;
            public readonly float DeltaXRandTo;
            public readonly float DeltaXAnimDurationRandFrom;
            public readonly float DeltaXAnimDurationRandTo;

            public readonly float DeltaYRandFrom;
            public readonly float DeltaYRandTo;
            public readonly float DeltaYAnimDurationRandFrom;
            public readonly float DeltaYAnimDurationRandTo;

            public readonly bool IsSetRandDeltasFromStart;

            /// <summary>
            /// Seconds from awake until the command finishes. With fading on, the fade-out is
            /// scheduled to end at this moment, not to start at it.
            /// </summary>
            public readonly float LifeTime;
            public readonly bool IsWithFadeAnim;
            public readonly float FadeInDuration;
            public readonly float FadeOutDuration;

            public ParamsClass(
                SpriteRenderer spriteRenderer,
                float deltaXRandFrom, float deltaXRandTo, float deltaXAnimDurationRandFrom, float deltaXAnimDurationRandTo,
                float deltaYRandFrom, float deltaYRandTo, float deltaYAnimDurationRandFrom, float deltaYAnimDurationRandTo,
                bool isSetRandDeltasFromStart,
                float lifeTime, bool isWithFadeAnim, float fadeInDuration, float fadeOutDuration)
            {
                this.SpriteRenderer = spriteRenderer;

                this.DeltaXRandFrom = deltaXRandFrom;
                this.DeltaXRandTo = deltaXRandTo;
                this.DeltaXAnimDurationRandFrom = deltaXAnimDurationRandFrom;
                this.DeltaXAnimDurationRandTo = deltaXAnimDurationRandTo;

                this.DeltaYRandFrom = deltaYRandFrom;
                this.DeltaYRandTo = deltaYRandTo;
                this.DeltaYAnimDurationRandFrom = deltaYAnimDurationRandFrom;
                this.DeltaYAnimDurationRandTo = deltaYAnimDurationRandTo;

                this.IsSetRandDeltasFromStart = isSetRandDeltasFromStart;

                this.LifeTime = lifeTime;
                this.IsWithFadeAnim = isWithFadeAnim;
                this.FadeInDuration = fadeInDuration;
                this.FadeOutDuration = fadeOutDuration;
            }

            // The Hospital fog generators' order, with the fade the Granny fogs use.
            public ParamsClass(SpriteRenderer spriteRenderer, float deltaXRandFrom, float deltaXRandTo, float deltaXAnimDurationRandFrom, float deltaXAnimDurationRandTo,
                float deltaYRandFrom, float deltaYRandTo, float deltaYAnimDurationRandFrom, float deltaYAnimDurationRandTo, bool isSetRandDeltasFromStart, float lifeTime)
                : this(spriteRenderer, deltaXRandFrom, deltaXRandTo, deltaXAnimDurationRandFrom, deltaXAnimDurationRandTo, deltaYRandFrom, deltaYRandTo, deltaYAnimDurationRandFrom, deltaYAnimDurationRandTo, isSetRandDeltasFromStart, lifeTime, true, 3f, 3f)
            {
            }
        }

        /// <summary>
        /// Current tweened offset on each axis, measured from where the sprite sat at awake.
        /// </summary>
        private float _newDeltaX;
        private float _newDeltaY;

        /// <summary>
        /// Offset already applied to the transform. The next update moves the sprite by new minus
        /// previous; for example, going from 0.2 to 0.35 moves it 0.15.
        /// </summary>
        private float _prevDeltaX;
        private float _prevDeltaY;

        private Tweener _fadeTweener;
        private Tweener _deltaXTweener;
        private Tweener _deltaYTweener;

        #region Commands Logic

        protected override void OnAwake(object[] args)
        {
            base.OnAwake(args);

            // Both offsets start at zero, so the first immediate offset is applied in full.
            _newDeltaX = 0;
            _newDeltaY = 0;
            _prevDeltaX = _newDeltaX;
            _prevDeltaY = _newDeltaY;
            // Random.Range(0, 2) on ints yields 0 or 1, so the sign is -1 or +1 with equal chance.
            AnimateDeltaX(UnityEngine.Random.Range(0, 2) * 2 - 1, true);
            AnimateDeltaY(UnityEngine.Random.Range(0, 2) * 2 - 1, true);

            // Tweens alpha up to 1, so the fade-in is only visible if the sprite starts out
            // transparent.
            if (Params.IsWithFadeAnim)
                _fadeTweener = Params.SpriteRenderer.DOFade(1, Params.FadeInDuration);

            float timeToDelayForFadeOut;
            // For example, LifeTime 10 with FadeOutDuration 3 starts the fade-out at 7, so the
            // sprite is gone at about 10. Without fading, the command ends at 10.
            if (Params.IsWithFadeAnim)
                timeToDelayForFadeOut = Params.LifeTime - Params.FadeOutDuration;
            else
                timeToDelayForFadeOut = Params.LifeTime;

            // The delayed call is not kept in a field, so OnReleaseResources cannot kill it. The
            // IsRunning check keeps it from finishing a command that has already stopped.
            DOVirtual.DelayedCall(timeToDelayForFadeOut, () =>
            {
                if (IsRunning)
                    TryToFinishCommand();
            });
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            if (_fadeTweener != null)
                _fadeTweener.Kill();

            if (_deltaXTweener != null)
                _deltaXTweener.Kill();

            if (_deltaYTweener != null)
                _deltaYTweener.Kill();
        }

        /// <summary>
        /// With fading on, it kills an unfinished fade-in so the two fades do not fight over alpha,
        /// then finishes only once the fade-out completes. Without fading, it finishes at once.
        /// </summary>
        private void TryToFinishCommand()
        {
            if (Params.IsWithFadeAnim)
            {
                if (_fadeTweener.IsPlaying())
                    _fadeTweener.Kill();

                _fadeTweener = Params.SpriteRenderer.DOFade(0, Params.FadeOutDuration).OnComplete(() =>
                {
                    // Guards against the command having been stopped while the fade-out played.
                    if (IsRunning)
                        FinishCommand();
                });
            }
            else
            {
                FinishCommand();
            }
        }

        #endregion

        #region Deltas Animation

        /// <summary>
        /// Picks a target offset with the given sign. In the immediate case it snaps there and
        /// chains a tween the other way. Otherwise it eases there over a random duration and
        /// recurses with the sign flipped, so the oscillation never stops on its own. For example,
        /// range 0.1 to 0.3 with sign -1 might target -0.22, then something between +0.1 and +0.3.
        /// </summary>
        private void AnimateDeltaX(int sign, bool applyDeltaImmediately)
        {
            float endValue = sign * UnityEngine.Random.Range(Params.DeltaXRandFrom, Params.DeltaXRandTo);

            if (applyDeltaImmediately)
            {
                _newDeltaX = endValue;
                OnUpdateDeltaX();
                AnimateDeltaX(-sign, false);
            }
            else
                _deltaXTweener = DOTween.To(() => _newDeltaX, x => _newDeltaX = x, endValue,
                        UnityEngine.Random.Range(Params.DeltaXAnimDurationRandFrom, Params.DeltaXAnimDurationRandTo))
                    .SetEase(Ease.InOutQuad).OnUpdate(OnUpdateDeltaX)
                    .OnComplete(() =>
                    {
                        // Each completed swing starts the next one toward the opposite side. The
                        // new tweener replaces the field, so OnReleaseResources always kills the
                        // swing in progress.
                        AnimateDeltaX(-sign, false);
                    });
        }

        /// <summary>
        /// Runs on every tween step. Adding only the difference keeps position changes made by
        /// anything else instead of overwriting them.
        /// </summary>
        private void OnUpdateDeltaX()
        {
            transform.SetPosX(transform.position.x + (_newDeltaX - _prevDeltaX));
            _prevDeltaX = _newDeltaX;
        }

        /// <summary>
        /// Same scheme as AnimateDeltaX for the vertical axis, with its own ranges and its own
        /// tween.
        /// </summary>
        private void AnimateDeltaY(int sign, bool applyDeltaImmediately)
        {
            float endValue = sign * UnityEngine.Random.Range(Params.DeltaYRandFrom, Params.DeltaYRandTo);

            if (applyDeltaImmediately)
            {
                _newDeltaY = endValue;
                OnUpdateDeltaY();
                AnimateDeltaY(-sign, false);
            }
            else
                _deltaYTweener = DOTween.To(() => _newDeltaY, x => _newDeltaY = x, endValue,
                        UnityEngine.Random.Range(Params.DeltaYAnimDurationRandFrom, Params.DeltaYAnimDurationRandTo))
                    .SetEase(Ease.InOutQuad).OnUpdate(OnUpdateDeltaY)
                    .OnComplete(() =>
                    {
                        AnimateDeltaY(-sign, false);
                    });
        }

        /// <summary>
        /// Vertical counterpart of OnUpdateDeltaX.
        /// </summary>
        private void OnUpdateDeltaY()
        {
            transform.SetPosY(transform.position.y + (_newDeltaY - _prevDeltaY));
            _prevDeltaY = _newDeltaY;
        }

        #endregion
    }
}
