/*
 * Animates a floating bubble sprite until its lifetime ends. StartAnimation captures the current
 * scale and starts four self-restarting DOTween chains: sideways drift, a steady rise, and X/Y
 * scale swinging in opposite directions. Each chain applies only the change since its previous
 * step to the transform. An optional fade-in runs alongside, and a delayed call starts the
 * fade-out so that it ends at the lifetime. FinishAnimation kills every tween once, marks the
 * bubble finished and raises OnAnimationFinished_Event, and releasing resources goes through it
 * too.
 */
using System;
using Courage.UI.Components;
using DG.Tweening;
using SyroLio.UI;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateFishDecorations.Components
{
    public class FishBoubleController : MGComponent
    {
        #region Nested types

        #endregion

        #region Fields

        /// <summary>
        /// When set, OnStart runs the animation with the serialized settings, and StartAnimation
        /// then clears it.
        /// </summary>
        [SerializeField]
        private bool _isAutoStartOnStart;
        /// <summary>
        /// Each From/To pair is a range for UnityEngine.Random.Range, and a fresh value is drawn on
        /// every tween step.
        /// </summary>
        [SerializeField]
        private float _deltaXRandFrom;
        [SerializeField]
        private float _deltaXRandTo;
        [SerializeField]
        private float _deltaXAnimDurationRandFrom;
        [SerializeField]
        private float _deltaXAnimDurationRandTo;
        [SerializeField]
        private float _deltaYRandFrom;
        [SerializeField]
        private float _deltaYRandTo;
        [SerializeField]
        private float _deltaYAnimDurationRandFrom;
        [SerializeField]
        private float _deltaYAnimDurationRandTo;
        /// <summary>
        /// Scale amplitude as a fraction of the starting scale: 0.1 swings the scale roughly
        /// between 90% and 110% of it.
        /// </summary>
        [SerializeField]
        private float _deltaXYScalePowerRandFrom;
        [SerializeField]
        private float _deltaXYScalePowerRandTo;
        [SerializeField]
        private float _deltaXScaleAnimDurationRandFrom;
        [SerializeField]
        private float _deltaXScaleAnimDurationRandTo;
        [SerializeField]
        private float _deltaYScaleAnimDurationRandFrom;
        [SerializeField]
        private float _deltaYScaleAnimDurationRandTo;
        /// <summary>
        /// Seconds from the start until FinishAnimation, including the fade-out when fading is on.
        /// </summary>
        [SerializeField]
        private float _lifeTime;
        [SerializeField]
        private bool _isWithFadeAnim;
        [SerializeField]
        private float _fadeInDuration;
        [SerializeField]
        private float _fadeOutDuration;

        public CSprite CSprite;

        /// <summary>
        /// Position offsets accumulated by the tweens; the scale fields hold absolute scale values
        /// instead.
        /// </summary>
        private float _newDeltaX;
        private float _newDeltaY;
        private float _newDeltaXScale;
        private float _newDeltaYScale;

        /// <summary>
        /// Values at the last applied step. Each OnUpdate applies new minus prev, so the transform
        /// receives only the increment and any other movement of the object is kept.
        /// </summary>
        private float _prevDeltaX;
        private float _prevDeltaY;
        private float _prevDeltaXScale;
        private float _prevDeltaYScale;

        /// <summary>
        /// Captured at each StartAnimation; the scale tweens swing around it.
        /// </summary>
        private Vector3 _defaultScale;

        private Tweener _fadeTweener;

        private Tweener _deltaXTweener;
        private Tweener _deltaYTweener;
        private Tweener _deltaXScaleTweener;
        private Tweener _deltaYScaleTweener;
        /// <summary>
        /// Starts the finishing sequence, and is killed with the other tweens on restart or finish.
        /// </summary>
        private Tween _finishDelayedCall;

        #endregion

        #region Properties

        /// <summary>
        /// False while running, and set true once by FinishAnimation, which then ignores further
        /// calls.
        /// </summary>
        public bool IsAnimationFinished { get; private set; }

        #endregion

        #region Events

        /// <summary>
        /// Raised once per run, with this bubble, after its tweens are killed.
        /// </summary>
        public event Action<FishBoubleController> OnAnimationFinished_Event;

        #endregion

        #region Methodss

        protected override void OnStart()
        {
            base.OnStart();

            if (_isAutoStartOnStart)
            {
                StartAnimation();
            }
        }
        /// <summary>
        /// Overwrites every serialized setting and restarts. The parameter order differs from the
        /// field order (lifetime and fade come before the scale ranges), so callers must match it
        /// by position.
        /// </summary>
        public void StartAnimation(
            float _deltaXRandFrom,
            float _deltaXRandTo,
            float _deltaXAnimDurationRandFrom,
            float _deltaXAnimDurationRandTo,
            float _deltaYRandFrom,
            float _deltaYRandTo,
            float _deltaYAnimDurationRandFrom,
            float _deltaYAnimDurationRandTo,
            float _lifeTime,
            bool _isWithFadeAnim,
            float _fadeInDuration,
            float _fadeOutDuration,
            float _deltaXYScalePowerRandFrom,
            float _deltaXYScalePowerRandTo,
            float _deltaXScaleAnimDurationRandFrom,
            float _deltaXScaleAnimDurationRandTo,
            float _deltaYScaleAnimDurationRandFrom,
            float _deltaYScaleAnimDurationRandTo
            )
        {
            this._deltaXRandFrom = _deltaXRandFrom;
            this._deltaXRandTo = _deltaXRandTo;
            this._deltaXAnimDurationRandFrom = _deltaXAnimDurationRandFrom;
            this._deltaXAnimDurationRandTo = _deltaXAnimDurationRandTo;

            this._deltaYRandFrom = _deltaYRandFrom;
            this._deltaYRandTo = _deltaYRandTo;
            this._deltaYAnimDurationRandFrom = _deltaYAnimDurationRandFrom;
            this._deltaYAnimDurationRandTo = _deltaYAnimDurationRandTo;

            this._lifeTime = _lifeTime;

            this._isWithFadeAnim = _isWithFadeAnim;
            this._fadeInDuration = _fadeInDuration;
            this._fadeOutDuration = _fadeOutDuration;

            this._deltaXYScalePowerRandFrom = _deltaXYScalePowerRandFrom;
            this._deltaXYScalePowerRandTo = _deltaXYScalePowerRandTo;

            this._deltaXScaleAnimDurationRandFrom = _deltaXScaleAnimDurationRandFrom;
            this._deltaXScaleAnimDurationRandTo = _deltaXScaleAnimDurationRandTo;

            this._deltaYScaleAnimDurationRandFrom = _deltaYScaleAnimDurationRandFrom;
            this._deltaYScaleAnimDurationRandTo = _deltaYScaleAnimDurationRandTo;

            StartAnimation();
        }

        private void StartAnimation()
        {
            // Kills tweens from any previous run, so a restart does not leave two chains moving
            // the same transform.
            ReleaseTweeners();

            if (_isAutoStartOnStart)
            {
                _isAutoStartOnStart = false;
            }

            IsAnimationFinished = false;

            // Read from the transform on each start, so a restart bases the scale swing on
            // whatever scale the bubble has at that moment.
            _defaultScale = transform.localScale;

            _newDeltaX = 0;
            _newDeltaY = 0;
            _newDeltaXScale = 0;
            _newDeltaYScale = 0;

            // Position prevs start at 0, like the offsets. Scale prevs start at the current scale
            // because the scale values are absolute, so the first scale step applies its
            // difference from the real scale.
            _prevDeltaX = _newDeltaX;
            _prevDeltaY = _newDeltaY;
            _prevDeltaXScale = _defaultScale.x;
            _prevDeltaYScale = _defaultScale.y;

            // Random.Range(0, 2) * 2 - 1 yields -1 or 1, so the first drift goes left or right at
            // random. Y always gets sign 1, so the bubble keeps rising.
            AnimateDeltaX(UnityEngine.Random.Range(0, 2) * 2 - 1, false);
            AnimateDeltaY(1, false);

            // One sign is negated for Y, so when X widens Y narrows, and the other way round.
            var scaleSign = UnityEngine.Random.Range(0, 2) * 2 - 1;
            // True applies the first scale target at once instead of tweening to it.
            AnimateDeltaXScale(scaleSign, true);
            AnimateDeltaYScale(-scaleSign, true);



            if (_isWithFadeAnim)
            {
                // Alpha is forced to 0 before fading in to 1, whatever alpha the sprite had.
                CSprite.SpriteRenderer.color = ColorUtils.GetColorWith_SetA(CSprite.SpriteRenderer.color, 0);

                _fadeTweener = CSprite.SpriteRenderer.DOFade(1, _fadeInDuration);
            }

            // Example: a lifetime of 3 and a fade-out of 1 start the finish at 2 s, and the
            // fade-out ends it at 3 s. Without fading, the finish happens at 3 s.
            var delayFromStart = _isWithFadeAnim ? _lifeTime - _fadeOutDuration : _lifeTime;

            // Passing false as ignoreTimeScale makes the delay follow scaled time.
            _finishDelayedCall = DOVirtual.DelayedCall(
                delayFromStart,
                TryToFinishAnimation,
                false
                );
        }

        /// <summary>
        /// The guard stops the fade-out completion and the resource release from raising the event
        /// twice.
        /// </summary>
        private void FinishAnimation()
        {
            if (!IsAnimationFinished)
            {
                ReleaseTweeners();

                IsAnimationFinished = true;

                OnAnimationFinished_Event.SafeInvoke(this);
            }
        }

        /// <summary>
        /// Ends a still-running animation, so listeners are told even when the object is released
        /// early.
        /// </summary>
        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            FinishAnimation();
        }

        /// <summary>
        /// The null checks cover the first run, when no tween has been created yet.
        /// </summary>
        private void ReleaseTweeners()
        {
            if (_fadeTweener != null)
            {
                _fadeTweener.Kill();
            }
            if (_deltaXTweener != null)
            {
                _deltaXTweener.Kill();
            }
            if (_deltaYTweener != null)
            {
                _deltaYTweener.Kill();
            }
            if (_deltaXScaleTweener != null)
            {
                _deltaXScaleTweener.Kill();
            }
            if (_deltaYScaleTweener != null)
            {
                _deltaYScaleTweener.Kill();
            }
            if (_finishDelayedCall != null)
            {
                _finishDelayedCall.Kill();
            }
        }

        /// <summary>
        /// A fade-in that is still playing is stopped, and the fade-out starts from the current
        /// alpha. The bubble finishes only when the fade-out completes.
        /// </summary>
        private void TryToFinishAnimation()
        {
            if (_isWithFadeAnim)
            {
                if (_fadeTweener.IsPlaying())
                {
                    _fadeTweener.Kill();
                }

                _fadeTweener = CSprite.SpriteRenderer.DOFade(0, _fadeOutDuration).OnComplete(FinishAnimation);
            }
            else
            {
                FinishAnimation();
            }
        }

        private void AnimateDeltaX(int sign, bool applyDeltaImmediately)
        {
            // Targets are relative to the current offset. From 0 with sign 1 and draws of 0.3 then
            // 0.2, the offset goes to 0.3, then to 0.1, then grows by the next draw, so X wanders
            // back and forth.
            var deltaToAnimate = _newDeltaX + sign * UnityEngine.Random.Range(_deltaXRandFrom, _deltaXRandTo);
            if (applyDeltaImmediately)
            {
                _newDeltaX += deltaToAnimate;

                OnUpdateDeltaX();

                AnimateDeltaX(-sign, false);
            }
            else
            {
                _deltaXTweener = DOTween.
                    To(
                        () => _newDeltaX,
                        x => _newDeltaX = x,
                        deltaToAnimate,
                        UnityEngine.Random.Range(_deltaXAnimDurationRandFrom, _deltaXAnimDurationRandTo)
                    ).
                    SetEase(Ease.InOutQuad).
                    OnUpdate(OnUpdateDeltaX).
                    OnComplete(() =>
                    {
                        // Each completion chains the next step with the sign flipped, so the loop
                        // runs until ReleaseTweeners kills the current tween.
                        AnimateDeltaX(-sign, false);
                    });
            }
        }

        private void OnUpdateDeltaX()
        {
            // Adds only the increment since the last step to the current X position.
            transform.SetPosX(transform.position.x + (_newDeltaX - _prevDeltaX));

            _prevDeltaX = _newDeltaX;
        }

        private void AnimateDeltaY(int sign, bool applyDeltaImmediately)
        {
            // The sign never changes between steps, so with positive ranges the offset only grows:
            // draws of 0.5 then 0.4 give 0.5, then 0.9.
            var deltaToAnimate = _newDeltaY + sign * UnityEngine.Random.Range(_deltaYRandFrom, _deltaYRandTo);

            if (applyDeltaImmediately)
            {
                _newDeltaY += deltaToAnimate;

                OnUpdateDeltaY();

                AnimateDeltaY(sign, false);
            }
            else
            {
                _deltaYTweener = DOTween.
                    To(
                        () => _newDeltaY,
                        x => _newDeltaY = x,
                        deltaToAnimate,
                        UnityEngine.Random.Range(_deltaYAnimDurationRandFrom, _deltaYAnimDurationRandTo)
                    ).
                    SetEase(Ease.InOutQuad).
                    OnUpdate(OnUpdateDeltaY).
                    OnComplete(() =>
                      {
                          AnimateDeltaY(sign, false);
                      });
            }
        }

        private void OnUpdateDeltaY()
        {
            transform.SetPosY(transform.position.y + (_newDeltaY - _prevDeltaY));

            _prevDeltaY = _newDeltaY;
        }

        private void AnimateDeltaXScale(int sign, bool applyDeltaImmediately)
        {
            // Targets are absolute around the default scale, not relative to the last target. A
            // default of 2, sign 1 and a draw of 0.1 give 2.2; the flipped sign and a draw of 0.1
            // then give 1.8, so the scale swings about its default.
            var deltaToAnimate = _defaultScale.x +
                sign * UnityEngine.Random.Range(_deltaXYScalePowerRandFrom, _deltaXYScalePowerRandTo) * _defaultScale.x;

            if (applyDeltaImmediately)
            {
                // Sets the target directly, and OnUpdateDeltaXScale then jumps the scale by the
                // target minus the default held in _prevDeltaXScale.
                _newDeltaXScale = deltaToAnimate;

                OnUpdateDeltaXScale();

                AnimateDeltaXScale(-sign, false);
            }
            else
            {
                _deltaXScaleTweener = DOTween.
                    To(
                        () => _newDeltaXScale,
                        x => _newDeltaXScale = x,
                        deltaToAnimate,
                        UnityEngine.Random.Range(_deltaXScaleAnimDurationRandFrom, _deltaXScaleAnimDurationRandTo)
                    ).
                    SetEase(Ease.InOutQuad).
                    OnUpdate(OnUpdateDeltaXScale).
                    OnComplete(() =>
                      {
                          AnimateDeltaXScale(-sign, false);
                      });
            }
        }

        private void OnUpdateDeltaXScale()
        {
            // Adds the increment to the live X scale instead of setting it, like the position
            // updates.
            transform.localScale = transform.localScale.SetXInVector3(transform.localScale.x + (_newDeltaXScale - _prevDeltaXScale));

            _prevDeltaXScale = _newDeltaXScale;
        }

        private void AnimateDeltaYScale(int sign, bool applyDeltaImmediately)
        {
            // Same scheme as AnimateDeltaXScale; StartAnimation passes the opposite sign here, so
            // the two axes swing in counter phase.
            var deltaToAnimate = _defaultScale.y +
                sign * UnityEngine.Random.Range(_deltaXYScalePowerRandFrom, _deltaXYScalePowerRandTo) * _defaultScale.y;

            if (applyDeltaImmediately)
            {
                _newDeltaYScale = deltaToAnimate;

                OnUpdateDeltaYScale();

                AnimateDeltaYScale(-sign, false);
            }
            else
            {
                _deltaYScaleTweener = DOTween.
                    To(
                        () => _newDeltaYScale,
                        x => _newDeltaYScale = x,
                        deltaToAnimate,
                        UnityEngine.Random.Range(_deltaYScaleAnimDurationRandFrom, _deltaYScaleAnimDurationRandTo)
                    ).
                    SetEase(Ease.InOutQuad).
                    OnUpdate(OnUpdateDeltaYScale).
                    OnComplete(() =>
                      {
                          AnimateDeltaYScale(-sign, false);
                      });
            }

        }

        private void OnUpdateDeltaYScale()
        {
            transform.localScale = transform.localScale.SetYInVector3(transform.localScale.y + (_newDeltaYScale - _prevDeltaYScale));

            _prevDeltaYScale = _newDeltaYScale;
        }

        #endregion
    }
}
