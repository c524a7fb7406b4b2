/*
 * Runs the menu scene. On start it initializes the shared factory and sound manager, caches their
 * resources, loads the saved sound and music states into the toggles and hooks up the buttons. As
 * ParamsClass says, it then shows a splash image that fades out before the menu music starts, or
 * fades in from black and starts the music at once. Play and Stories leave behind an animated
 * black fader and load the next scene only when that fade completes. The button handlers are
 * unhooked on release.
 */
using Courage.Triggers;
using Courage.UI.Game;
using Courage.UI.Game.Factories;
using Courage.UI.IndependentCommands;
using DG.Tweening;
using SyroLio.Core;
using SyroLio.UI;

namespace Courage.UI.Menu
{
    [UISceneName("Menu")]
    [WaitForAppReadyTrigger]
    public sealed class MenuSceneController : UISceneController
    {
        public MenuView View;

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

            // Starting without arguments uses a ParamsClass with the splash shown.
            OnStart(new object[] {new ParamsClass(true)});
        }

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);

            Params = (ParamsClass) args[0];

            // Both singletons are initialized before CacheResources, which reads their Instance.
            Singleton<GenericFactory>.Initialize();
            MonoSingleton<Sound.SoundManagers.GlobalSoundManager.GlobalSoundManager>.Initialize();
            CacheResources();

            // The toggles are set before SubscribeForButtons, so setting them here reaches none of
            // this scene's handlers.
            View.SoundBtn.IsOn = AppModel.Instance.SavableConfigs.AppSettingsSavableConfig.SoundOn;
            View.MusicBtn.IsOn = AppModel.Instance.SavableConfigs.AppSettingsSavableConfig.MusicOn;

            SubscribeForButtons();

            if (Params.ShowSplashImage)
            {
                View.SplashImg.color = View.SplashImg.color.GetColorWith_SetA(1);
                // The splash stays opaque for 2.5 s, fades over 0.3 s, and only then stops
                // catching raycasts.
                View.SplashImg.DOFade(0, 0.3f).SetDelay(2.5f).OnComplete(() => { View.SplashImg.raycastTarget = false; });

                // Music starts at the 2.5 s mark, when the splash begins to fade.
                DOVirtual.DelayedCall(2.5f, () => { MonoSingleton<Sound.SoundManagers.GlobalSoundManager.GlobalSoundManager>.Instance.PlayMenuMusic(); });
            }
            else
            {
                // Without a splash the image stops catching raycasts at once instead of after a
                // fade.
                View.SplashImg.raycastTarget = false;

                // Black is set instantly and then faded out, so the menu appears from black.
                AppView.Instance.InstantlyShowBlackForegroundFader();
                AppView.Instance.AnimatedHideBlackForegroundFader();

                MonoSingleton<Sound.SoundManagers.GlobalSoundManager.GlobalSoundManager>.Instance.PlayMenuMusic();
            }
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            UnsubscribeFromButtons();
        }

        private void SubscribeForButtons()
        {
            View.PlayBtn.onClick.AddListener(OnPlayBtnClick_Handler);
            View.StoriesBtn.onClick.AddListener(OnStoriesBtnClick_Handler);

            View.SoundBtn.OnStateChanged_Event += OnSoundBtnStateChanged_Handler;
            View.MusicBtn.OnStateChanged_Event += OnMusicBtnStateChanged_Handler;
        }

        private void UnsubscribeFromButtons()
        {
            View.PlayBtn.onClick.RemoveListener(OnPlayBtnClick_Handler);
            View.StoriesBtn.onClick.RemoveListener(OnStoriesBtnClick_Handler);

            View.SoundBtn.OnStateChanged_Event -= OnSoundBtnStateChanged_Handler;
            View.MusicBtn.OnStateChanged_Event -= OnMusicBtnStateChanged_Handler;
        }

        public void CacheResources()
        {
            Singleton<GenericFactory>.Instance.CreateMenuSceneResourcesCache();
            MonoSingleton<Sound.SoundManagers.GlobalSoundManager.GlobalSoundManager>.Instance.CreateAllResourcesCache();
        }

        public void LoadGameScene()
        {
            // The scene loads only in the fade's completion, so the switch happens behind a full
            // black screen; the game starts at the first world in the configured order.
            AppView.Instance.AnimatedShowBlackForegroundFader().OnComplete(
                () => { LoadScene<GameSceneController>(new object[] {new GameSceneController.ParamsClass(AppModel.Instance.StaticConfigs.GameSettingsStaticConfig.WorldsOrderList[0], true, null)}); });
        }

        public void LoadStoriesScene()
        {
            AppView.Instance.AnimatedShowBlackForegroundFader().OnComplete(() => { LoadScene<StoriesSceneController>(new object[] {new StoriesSceneController.ParamsClass()}); });
        }

        #region Buttons Event Handlers

        private void OnPlayBtnClick_Handler()
        {
            // Every tutorial type is marked not completed and saved, so each game started here
            // begins with all tutorials uncompleted.
            foreach (Enums.ETutorialType tutorialType in System.Enum.GetValues(typeof(Enums.ETutorialType)))
            {
                AppModel.Instance.SavableConfigs.PlayerSavableConfig.Player.MapTutorialsToCompletionStatus[tutorialType] = false;
            }

            AppModel.Instance.SavableConfigs.Save();

            MonoSingleton<Sound.SoundManagers.GlobalSoundManager.GlobalSoundManager>.Instance.StopMenuMusic();
            LoadGameScene();
        }

        private void OnStoriesBtnClick_Handler()
        {
            LoadStoriesScene();
        }

        private void OnSoundBtnStateChanged_Handler(bool isOn)
        {
            MonoSingleton<AppController>.Instance.OnSoundBtnStateChanged(isOn);
        }

        private void OnMusicBtnStateChanged_Handler(bool isOn)
        {
            MonoSingleton<AppController>.Instance.OnMusicBtnStateChanged(isOn);
        }

        #endregion

        #region Nested Types

        public class ParamsClass
        {
            /// <summary>
            /// False when built with the empty constructor, as the stories scene does when it
            /// returns here, so the menu then fades in from black.
            /// </summary>
            public readonly bool ShowSplashImage;

            public ParamsClass()
            {
            }

            public ParamsClass(bool showSplashImage)
            {
                ShowSplashImage = showSplashImage;
            }
        }

        #endregion
    }
}
