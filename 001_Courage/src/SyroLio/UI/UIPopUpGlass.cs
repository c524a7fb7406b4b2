/*
 * Provides a backdrop placed behind pop-ups that fades in on awake, catches clicks through a
 * background button and reports them through Clicked, and fades out when removed. Its target
 * opacity is the image's authored alpha, captured before the image is made transparent.
 */
using System;
using DG.Tweening;
using SyroLio.Core;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace SyroLio.UI
{
    /// <summary>
    /// Подложка, которая позволяет запретить нажатия за окнами UI
    /// </summary>
	public sealed class UIPopUpGlass : MGComponent
    {
        public Action<UIPopUpGlass> Clicked;

        public RectTransform RectTransform { get; private set; }

        [SerializeField]
        private CanvasGroup _canvasGroup = null;

        [SerializeField]
        private Image _imgBackground = null;

        [SerializeField]
        private Button _btnBackground = null;

        private float _endFadeValue;

        protected override void OnAwake()
        {
            base.OnAwake();

            RectTransform = GetComponent<RectTransform>();
            _canvasGroup.blocksRaycasts = true;
            _canvasGroup.interactable   = true;
            // Must run before the alpha is zeroed below, or the fade-in target would be 0 and the
            // backdrop would stay invisible.
            _endFadeValue = _imgBackground.color.a;
            _btnBackground.onClick.AddListener(OnClickGlass);

            _imgBackground.color = _imgBackground.color.GetColorWith_SetA(0);
            StartFadeInAnim();
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            _canvasGroup.blocksRaycasts = false;
            _canvasGroup.interactable = false;
            _btnBackground.onClick.RemoveListener(OnClickGlass);

            // Kills every tween on the image, including a fade-in still running.
            StopFadeAnim();
        }

        /// <summary>
        /// Удаляет подложку с анимированным исчезновением.
        /// </summary>
        public Tweener AnimatedRemoveGlass()
        {
            // Release comes first because it kills the image's tweens; starting the fade-out
            // before it would have the new tween killed at once.
            ReleaseResources();
            return StartFadeOutAnim();
        }

        private Tweener StartFadeInAnim()
        {
            // SetUpdate(true) runs the tween on unscaled time, so the fade still plays while
            // Time.timeScale is 0.
            return _imgBackground.DOFade(_endFadeValue, 0.7f).SetUpdate(true);
        }

        private Tweener StartFadeOutAnim()
        {
            return _imgBackground.DOFade(0, 2.5f).SetUpdate(true);
        }

        private void StopFadeAnim()
        {
            _imgBackground.DOKill();
        }

        private void OnClickGlass()
        {
            // Does nothing when no handler is attached.
            ActionUtils.SafeInvoke(Clicked, this);
        }
    }
}
