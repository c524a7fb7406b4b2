using UnityEngine;
using DG.Tweening;

namespace SyroLio.UI
{
    /// <summary>
    /// Базовый класс для pop-up с анимацией появления / исчезновения.
    /// Обеспечивает работу анимации по обоим сторонам (IN/OUT) с DelayedClose
    /// </summary>
	public class UIAnimatedPopUpController : UIPopUpController
    {
        protected const string kAnimatorParameterShow = "Show";

        [SerializeField]
        protected Animator Animator = null;     // Аниматор для pop-up с параметром kAnimatorParameterShow

        [SerializeField]
        protected CanvasGroup CanvasGroup;

        /// <summary>
        /// Animator and CanvasGroup must be assigned in the inspector, or Awake throws
        /// NullReferenceException. Show=true starts the IN animation.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            Animator.SetBool(kAnimatorParameterShow, true);
            CanvasGroup.blocksRaycasts = true;
            CanvasGroup.interactable = true;
        }

        /// <summary>
        /// Closing pop-ups stop taking clicks while the OUT animation plays.
        /// </summary>
        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            CanvasGroup.blocksRaycasts = false;
            CanvasGroup.interactable = false;
        }

        /// <summary>
        /// Запускает анимацию OUT и закрывает pop-up с задержкой,
        /// а также запускает плавное исчезновение подложки
        /// </summary>
        protected override void DelayedClose()
        {
            // Order: start OUT, fade the glass, drop input, then destroy. The 3 s delay outlasts
            // the glass's 2.5 s fade-out. The last argument ignores timeScale, so closing also
            // finishes while paused.
            Animator.SetBool(kAnimatorParameterShow, false);
            PopUpGlass.AnimatedRemoveGlass();
            ReleaseResources();
            DOVirtual.DelayedCall(3f, delegate 
                {
                    PerformClosing();
                }, true);
        }
	}
}
