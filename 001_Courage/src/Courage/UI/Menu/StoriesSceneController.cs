/*
 * Runs the stories scene, a page-by-page browser of bosses in the configured world order. On start
 * it initializes and caches shared resources, hooks up the buttons and fades in from black. It
 * then shows the first boss at once and starts the menu music. Left and Right step one boss along
 * the list and animate the page change, and Back returns to the menu behind a black fade.
 */
using Courage.Enums.Game;
using Courage.Triggers;
using Courage.UI.Game;
using Courage.UI.Game.Factories;
using Courage.UI.IndependentCommands;
using DG.Tweening;
using SyroLio.Core;
using SyroLio.UI;
using System.Collections.Generic;
using UnityEngine.UI;

namespace Courage.UI.Menu
{
    [UISceneName("Stories")]
    [WaitForAppReadyTrigger]
    public sealed class StoriesSceneController : UISceneController
    {
        public StoriesView View;
        /// <summary>
        /// A copy of the configured world order that navigation indexes into; it must not be empty,
        /// since its first entry is read on start.
        /// </summary>
        public List<EWorldType> BosesList;
        public EWorldType CurrentBoss;

        #region Properties

        public ParamsClass Params { get; private set; }

        #endregion

        protected override void OnInitialize()
        {
            base.OnInitialize();
        }

        protected override void OnStart()
        {
            base.OnStart();

            OnStart(new object[] { new ParamsClass()});
        }

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);

            Params = (ParamsClass) args[0];

            Singleton<GenericFactory>.Initialize();
            MonoSingleton<Sound.SoundManagers.GlobalSoundManager.GlobalSoundManager>.Initialize();
            CacheResources();

            SubscribeForButtons();

            AppView.Instance.InstantlyShowBlackForegroundFader();
            AppView.Instance.AnimatedHideBlackForegroundFader();

            BosesList = new List<EWorldType>(AppModel.Instance.StaticConfigs.GameSettingsStaticConfig.WorldsOrderList);
            CurrentBoss = BosesList[0];

            // The first page appears without animation; later page changes use the animated
            // switch.
            View.UpdateViewsForBoss_Instantly(CurrentBoss);
            UpdateNavigationBtnsForCurrentBoss();

            MonoSingleton<Sound.SoundManagers.GlobalSoundManager.GlobalSoundManager>.Instance.PlayMenuMusic();
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            UnsubscribeFromButtons();
        }

        private void SubscribeForButtons()
        {
            View.BackBtn.onClick.AddListener(OnBackBtnClick_Handler);
            View.LeftBtn.onClick.AddListener(OnLeftBtnClick_Handler);
            View.RightBtn.onClick.AddListener(OnRightBtnClick_Handler);
        }

        private void UnsubscribeFromButtons()
        {
            View.BackBtn.onClick.RemoveListener(OnBackBtnClick_Handler);
            View.LeftBtn.onClick.RemoveListener(OnLeftBtnClick_Handler);
            View.RightBtn.onClick.RemoveListener(OnRightBtnClick_Handler);
        }

        public void CacheResources()
        {
            Singleton<GenericFactory>.Instance.CreateStoriesSceneResourcesCache();
            MonoSingleton<Sound.SoundManagers.GlobalSoundManager.GlobalSoundManager>.Instance.CreateAllResourcesCache();
        }

        public void LoadMenuScene()
        {
            // The empty ParamsClass leaves ShowSplashImage false, so the menu fades in from black
            // instead of showing the splash again.
            AppView.Instance.AnimatedShowBlackForegroundFader().OnComplete(() => { LoadScene<MenuSceneController>(new object[] {new MenuSceneController.ParamsClass()}); });
        }

        #region Buttons Event Handlers

        private void OnBackBtnClick_Handler()
        {
            LoadMenuScene();
        }

        private void OnLeftBtnClick_Handler()
        {
            // IndexOf finds the first match, so a world listed twice is always treated as being at
            // its first position.
            int currentIndex = BosesList.IndexOf(CurrentBoss);

            if (currentIndex == 0)
            {
                return;
            }

            CurrentBoss = BosesList[currentIndex - 1];

            View.UpdateViewsForBoss_Animated(CurrentBoss);
            UpdateNavigationBtnsForCurrentBoss();
        }

        private void OnRightBtnClick_Handler()
        {
            int currentIndex = BosesList.IndexOf(CurrentBoss);

            // Stops at the last boss instead of wrapping round to the first.
            if (currentIndex == BosesList.Count - 1)
            {
                return;
            }

            CurrentBoss = BosesList[currentIndex + 1];

            View.UpdateViewsForBoss_Animated(CurrentBoss);
            UpdateNavigationBtnsForCurrentBoss();
        }

        private void UpdateNavigationBtnsForCurrentBoss()
        {
            // Left shows unless at index 0 and right unless at the last index: with three bosses,
            // index 1 shows both and index 2 hides only right.
            View.UpdateNavigationBtns(BosesList.IndexOf(CurrentBoss) != 0, BosesList.IndexOf(CurrentBoss) != BosesList.Count - 1);
        }

        #endregion

        #region Nested Types

        public class ParamsClass
        {
            public ParamsClass()
            {
            }
        }

        #endregion
    }
}
