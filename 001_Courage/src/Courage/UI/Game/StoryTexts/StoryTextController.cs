/*
 * Drives the story screen: it picks the boss icon and story text for a world, points the scroll
 * view at that text, and offers fades for a black foreground and for the continue button.
 * Init(EWorldType) shows a world's own text. Init(bool) shows the special text for before the
 * first level or for the game end, and takes the icon from the first or last world in the
 * configured order. A continue click raises OnContinue_Event. The instant fade methods kill
 * running tweens first, and the animated ones return or chain DOTween tweens.
 */
using Courage.Enums.Game;
using Courage.UI.Game.HUD.Components;
using DG.Tweening;
using SyroLio.UI;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Courage.UI.Game.StoryTexts
{
    public class StoryTextController : MGComponent
    {
        /// <summary>
        /// Raised with this controller as the argument each time the continue button is clicked;
        /// listeners decide what follows.
        /// </summary>
        public event Action<StoryTextController> OnContinue_Event;

        /// <summary>
        /// Faded to show or hide the continue button; its GameObject is deactivated once a hide
        /// completes.
        /// </summary>
        [SerializeField] private CanvasGroup _btnContinueCGroup;
        [SerializeField] private Button _btnContinue;
        [SerializeField] private Image _imgBlackForegroundFader;
        [SerializeField] protected Image ImgBossIcon;
        [SerializeField] protected ScrollRect ScrollRect;
        /// <summary>
        /// Per-world story texts; only Init(EWorldType) shows one, the entry matching its world,
        /// and every other entry is hidden.
        /// </summary>
        [SerializeField] protected WorldTypeToText[] WorldTypesToTexts;
        [SerializeField] protected Text TxtBeforeFirstLevelStory;
        [SerializeField] protected Text TxtGameEndStory;
        /// <summary>
        /// Boss icons by world; a world with no entry leaves the icon as it was, and with several
        /// entries the last one wins.
        /// </summary>
        [SerializeField] protected WorldTypeToSpritePair[] WorldTypesToSprites;


        protected override void OnStart()
        {
            base.OnStart();
            // Paired with the removal in OnReleaseResources so the handler is not left attached
            // after release.
            _btnContinue.onClick.AddListener(OnBtnContinueClick_Handler);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            _btnContinue.onClick.RemoveListener(OnBtnContinueClick_Handler);
        }

        private void OnBtnContinueClick_Handler()
        {
            OnContinue_Event.SafeInvoke(this);
        }

        public void Init(EWorldType worldType)
        {
            foreach (WorldTypeToSpritePair pair in WorldTypesToSprites)
            {
                if (pair.WorldType == worldType)
                {
                    ImgBossIcon.sprite = pair.Sprite;
                }
            }

            foreach (WorldTypeToText bindingToText in WorldTypesToTexts)
            {
                if (bindingToText.WorldType == worldType)
                {
                    // The scroll view scrolls only its content, so it is pointed at the matching
                    // text's RectTransform.
                    ScrollRect.content = bindingToText.Text.gameObject.GetComponent<RectTransform>();
                }

                // Every other world's text is hidden in the same pass, so only the matching one
                // stays visible.
                bindingToText.Text.gameObject.SetActive(bindingToText.WorldType == worldType);
            }

            // The two special texts are hidden so they don't show alongside the world text.
            TxtBeforeFirstLevelStory.gameObject.SetActive(false);
            TxtGameEndStory.gameObject.SetActive(false);
        }

        public void Init(bool isBeforeFirstLevelOrOnGameEnd)
        {
            EWorldType showedWorldType;
            Text customText;

            if (isBeforeFirstLevelOrOnGameEnd)
            {
                // Before the first level the continue button starts hidden;
                // AnimatedShowContinueBtn is the method here that shows it again.
                InstantlyHideContinueBtn();

                // The first world in the configured order supplies the icon, so that list must not
                // be empty.
                showedWorldType = AppModel.Instance.StaticConfigs.GameSettingsStaticConfig.WorldsOrderList[0];
                customText = TxtBeforeFirstLevelStory;
            }
            else
            {
                // At the game end the icon comes from the last world, index Count - 1; with four
                // worlds that is index 3.
                showedWorldType =
                    AppModel.Instance.StaticConfigs.GameSettingsStaticConfig.WorldsOrderList[
                        AppModel.Instance.StaticConfigs.GameSettingsStaticConfig.WorldsOrderList.Count - 1];
                customText = TxtGameEndStory;
            }

            foreach (WorldTypeToSpritePair pair in WorldTypesToSprites)
            {
                if (pair.WorldType == showedWorldType)
                {
                    ImgBossIcon.sprite = pair.Sprite;
                }
            }

            foreach (WorldTypeToText bindingToText in WorldTypesToTexts)
            {
                // No world text is shown here; the scroll view gets one of the two special texts
                // instead.
                bindingToText.Text.gameObject.SetActive(false);
            }

            ScrollRect.content = customText.gameObject.GetComponent<RectTransform>();

            TxtBeforeFirstLevelStory.gameObject.SetActive(isBeforeFirstLevelOrOnGameEnd);
            TxtGameEndStory.gameObject.SetActive(!isBeforeFirstLevelOrOnGameEnd);
        }

        public void InstantlyShowBlackForegroundFader()
        {
            // Killing running fades first keeps a tween from changing the alpha after it is set
            // here.
            _imgBlackForegroundFader.DOKill();
            _imgBlackForegroundFader.gameObject.SetActive(true);
            _imgBlackForegroundFader.color = _imgBlackForegroundFader.color.GetColorWith_SetA(1);
        }

        public void InstantlyHideBlackForegroundFader()
        {
            _imgBlackForegroundFader.DOKill();
            _imgBlackForegroundFader.gameObject.SetActive(false);
            _imgBlackForegroundFader.color = _imgBlackForegroundFader.color.GetColorWith_SetA(0);
        }

        public Tweener AnimatedShowBlackForegroundFader()
        {
            _imgBlackForegroundFader.gameObject.SetActive(true);
            // Returned so a caller can chain work on its completion.
            return _imgBlackForegroundFader.DOFade(1, 1.5f);
        }

        public void AnimatedHideBlackForegroundFader(TweenCallback onComplete)
        {
            // The object is deactivated only after the alpha reaches 0, then onComplete runs, so
            // it must not be null.
            _imgBlackForegroundFader.DOFade(0, 1.5f).OnComplete(() =>
            {
                _imgBlackForegroundFader.gameObject.SetActive(false);
                onComplete.Invoke();
            });
        }

        public void InstantlyHideContinueBtn()
        {
            // Kills any running show fade so it can't raise the alpha again, then runs a
            // zero-length fade whose completion deactivates the button.
            _btnContinueCGroup.DOKill();
            _btnContinueCGroup.DOFade(0, 0).OnComplete(() => { _btnContinueCGroup.gameObject.SetActive(false); });
        }

        public Tweener AnimatedShowContinueBtn()
        {
            // Activated before fading because an inactive object shows nothing; the kill after it
            // cancels a pending hide whose completion would deactivate the button again.
            _btnContinueCGroup.gameObject.SetActive(true);
            _btnContinueCGroup.DOKill();
            return _btnContinueCGroup.DOFade(1, 1.5f);
        }

        #region Nested Types

        /// <summary>
        /// Serializable so the inspector can fill the WorldTypesToTexts array with world and text
        /// pairs.
        /// </summary>
        [Serializable]
        public class WorldTypeToText
        {
            public EWorldType WorldType;
            public Text Text;
        }

        #endregion
    }
}
