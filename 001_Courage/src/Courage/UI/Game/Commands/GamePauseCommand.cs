/*
 * Pauses the game and runs the pause pop-up until the player resumes, restarts or exits. On awake
 * it ramps the global time scale toward 0, opens the cached pause pop-up, seeds its sound, music
 * and tutorial toggles from the saved settings and subscribes six handlers. OnReleaseResources
 * removes the same six handlers, so the two lists must stay in step. The toggles only forward to
 * AppController. Each exit path closes the pop-up, finishes the command and sets the time scale
 * back to 1, because Unity's time scale is global and would leave the next scene frozen at 0.
 */
using System;
using Courage.Enums;
using Courage.UI.Ads;
using Courage.UI.Game.Factories;
using Courage.UI.Game.Characters;
using Courage.UI.Game.Characters.Enemies;
using Courage.UI.Game.PopUps;
using DG.Tweening;
using SyroLio.Core;
using SyroLio.UI;
using UnityEngine.UI;

namespace Courage.UI.Game.Commands
{
	public class GamePauseCommand : GameCommand<Object[],object>
	{
		private GamePausePopUp _gamePausePopUp;
		
		public GamePauseCommand()
		{
			
		}

		/// <summary>
		/// The third argument to AnimatedChangeTimeScale differs per path: 0.5 here, 0.8 on resume,
		/// 0.4 on restart and 0 on exit.
		/// </summary>
		protected override void OnAwake(Object[] args)
		{
			base.OnAwake(args);
			Controller.AnimatedChangeTimeScale (UnityEngine.Time.timeScale, 0f, 0.5f);
			// The pop-up instance is kept in a field so Restart can close it when called from the
			// ad-close callback, which carries no pop-up argument.
			_gamePausePopUp = UIManager.OpenPopUpFromCachedPopUp<GamePausePopUp> (Singleton<GenericFactory>.Instance.GamePausePopUp_Cached);
			_gamePausePopUp.IsSoundOn = AppModel.Instance.SavableConfigs.AppSettingsSavableConfig.SoundOn;
			_gamePausePopUp.IsMusicOn = AppModel.Instance.SavableConfigs.AppSettingsSavableConfig.MusicOn;
			_gamePausePopUp.IsTutorialOn = AppModel.Instance.SavableConfigs.AppSettingsSavableConfig.TutorialsOn;
			_gamePausePopUp.OnSoundBtnStateChanged_Event+= OnSoundBtnStateChanged_Handler;
			_gamePausePopUp.OnMusicBtnStateChanged_Event+= OnMusicBtnStateChanged_Handler;
			_gamePausePopUp.OnTutorialBtnStateChanged_Event+= OnTutorialBtnStateChanged_Handler;
			_gamePausePopUp.OnExitBtnClicked_Event+= OnExitBtnClicked_Handler;
			_gamePausePopUp.OnRestartBtnClicked_Event+= OnRestartBtnClicked_Handler;
			_gamePausePopUp.OnResumeBtnClicked_Event+= OnResumeBtnClicked_Handler;
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();
			_gamePausePopUp.OnSoundBtnStateChanged_Event-= OnSoundBtnStateChanged_Handler;
			_gamePausePopUp.OnMusicBtnStateChanged_Event-= OnMusicBtnStateChanged_Handler;
			_gamePausePopUp.OnTutorialBtnStateChanged_Event-= OnTutorialBtnStateChanged_Handler;
			_gamePausePopUp.OnExitBtnClicked_Event-= OnExitBtnClicked_Handler;
			_gamePausePopUp.OnRestartBtnClicked_Event-= OnRestartBtnClicked_Handler;
			_gamePausePopUp.OnResumeBtnClicked_Event-= OnResumeBtnClicked_Handler;
		}

		/// <summary>
		/// The pause command writes no settings itself; AppController receives the new state.
		/// </summary>
		private void OnSoundBtnStateChanged_Handler(GamePausePopUp popUp, bool isOn)
		{
			MonoSingleton<AppController>.Instance.OnSoundBtnStateChanged (isOn);
		}

		private void OnMusicBtnStateChanged_Handler(GamePausePopUp popUp, bool isOn)
		{
			MonoSingleton<AppController>.Instance.OnMusicBtnStateChanged (isOn);
		}

		private void OnTutorialBtnStateChanged_Handler(GamePausePopUp popUp, bool isOn)
		{
			MonoSingleton<AppController>.Instance.OnTutorialBtnStateChanged (isOn);
		}

		/// <summary>
		/// The command finishes before the fader animation, so the scene switch in the completion
		/// callback runs after the command's resources are released.
		/// </summary>
		private void OnExitBtnClicked_Handler(GamePausePopUp popUp)
		{
			popUp.Close ();
			View.StopMusic ();
			FinishCommand ();
			AppView.Instance.AnimatedShowBlackForegroundFader ().OnComplete (() =>
				{
					// Time scale returns to 1 at once before the menu scene loads; otherwise the
					// menu would start with time stopped.
					Controller.AnimatedChangeTimeScale (UnityEngine.Time.timeScale, 1f, 0f);
					View.StopMusic ();
					Controller.LoadScene<Menu.MenuSceneController> (new Menu.MenuSceneController.ParamsClass ());
				});
		}

		/// <summary>
		/// With an ad loaded, the saved flag flips on every restart click and is saved, so an
		/// interstitial shows on every other click. Example: flag true, so the ad shows and the
		/// flag becomes false; the next click with an ad loaded shows none and sets it true. With
		/// no ad loaded the flag is left as it is and the restart happens at once.
		/// </summary>
		private void OnRestartBtnClicked_Handler(GamePausePopUp popUp)
		{
			bool isAnimatedReloadingWasShown = false;
			if (MonoSingleton<AdsService>.Instance.IsLoaded) 
			{			
				if (AppModel.Instance.SavableConfigs.AppSettingsSavableConfig.IsShowAdsOnPauseMenuRestartClick) 
				{
					isAnimatedReloadingWasShown = true;
					MonoLog.Log (MonoLogChannel.Core, "Showing Interstitial ad on GamePauseCommand on restart click.");
					// When an ad is shown, the restart is deferred until the ad closes instead of
					// running here.
					MonoSingleton<AdsService>.Instance.OnInterstitialAdDidClose_Event += OnInterstitialAdDidClose_Handler;
					MonoSingleton<AdsService>.Instance.ShowInterstitial ();
				} else {
					MonoLog.Log (MonoLogChannel.Core, 	"Not showing Interstitial ad on GamePauseCommand on restart click.");
				}
					
				AppModel.Instance.SavableConfigs.AppSettingsSavableConfig.IsShowAdsOnPauseMenuRestartClick = 
					!AppModel.Instance.SavableConfigs.AppSettingsSavableConfig.IsShowAdsOnPauseMenuRestartClick;
				AppModel.Instance.SavableConfigs.Save ();
			}else
			{
				MonoLog.Log (MonoLogChannel.Core, "Interstitial ad NOT loaded on GamePauseCommand on restart click.");
			}

			// The early return stops a second restart, since the ad-close handler calls Restart
			// itself.
			if (isAnimatedReloadingWasShown)
				return;
			Restart ();		
		}

		private void OnInterstitialAdDidClose_Handler()
		{
			// The handler removes itself first, so a later interstitial closing elsewhere does not
			// restart this scene again.
			MonoSingleton<AdsService>.Instance.OnInterstitialAdDidClose_Event -= OnInterstitialAdDidClose_Handler;
			Restart ();
		}

		private void Restart()
		{
			Controller.AnimatedChangeTimeScale (UnityEngine.Time.timeScale, 1f, 0.4f);
			_gamePausePopUp.Close ();
			FinishCommand ();
			// The reload always starts the first world in WorldsOrderList, whichever world was
			// being played.
			Controller.AnimatedReloadScene (new GameSceneController.ParamsClass (AppModel.Instance.StaticConfigs.GameSettingsStaticConfig.WorldsOrderList[0]));		
		}

		private void OnResumeBtnClicked_Handler(GamePausePopUp popUp)
		{
			Controller.AnimatedChangeTimeScale (UnityEngine.Time.timeScale, 1f, 0.8f);
			popUp.Close ();
			FinishCommand ();
		}
	}
}
