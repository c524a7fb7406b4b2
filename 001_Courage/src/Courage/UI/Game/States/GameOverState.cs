/*
 * Ends a game session after a win or a death. On a win it fades to black, marks the world's boss
 * story as unlocked, and after the second world may first show an interstitial ad. It then shows
 * the world story and either reloads the scene with the next world, carrying the girl model over,
 * or, after the last world, opens the game-over popup as a win. On a death it counts and saves the
 * death, and after a delay opens either the rate popup or the game-over popup. Popup subscriptions
 * are removed in OnReleaseResources.
 */
using System;
using Courage.Domain.Game;
using Courage.UI.Game.Factories;
using Courage.UI.Game.PopUps;
using Courage.UI.Menu;
using Courage.UI.Ads;
using SyroLio.UI;
using SyroLio.Core;
using UnityEngine;
using DG.Tweening;
using SyroLio.UI.Commands;

namespace Courage.UI.Game.States
{
	public sealed class GameOverState : GameState<GameOverState.ParamsClass>
	{
		//========================================
		// Nested classes
		//----------------------------------------
		public class ParamsClass
		{
			public readonly EGameOverType GameOverType;
			public readonly bool ForceRateGamePopUp;

			/// <summary>
			/// Shorthand that leaves ForceRateGamePopUp false.
			/// </summary>
			public ParamsClass(EGameOverType gameOverType)
				: this(gameOverType, false)
			{
			}

			public ParamsClass(EGameOverType gameOverType, bool forceRateGamePopUp)
			{
				this.GameOverType = gameOverType;
				this.ForceRateGamePopUp = forceRateGamePopUp;
			}
		}

		//========================================
		// Consts
		//----------------------------------------
		private const string kShareMsgFormat = "I descended {0} steps into The Empty. Do you have the Courage to go further? {1}";

		//========================================
		// Fields
		//----------------------------------------
		private int _girlStepsCount;
		/// <summary>
		/// Appended to the share message; it is set in OnStart.
		/// </summary>
		private string _shareMsgStoreLink = string.Empty;
		private GameOverPopUp _gameOverPopUp;
		private RateGamePopUp _rateGamePopUp;
		/// <summary>
		/// Set when an ad is scheduled for the game-over popup and cleared 3 seconds later; while
		/// set, Restart clicks are ignored.
		/// </summary>
		private bool _isShowingAdOnGameOver;

		//========================================
		// Constructors
		//----------------------------------------
		public GameOverState()
			: base()
		{
		}

		//========================================
		//	Overriden/Virtual Methods
		//----------------------------------------
		protected override void OnStart(object[] args)
		{

			base.OnStart(args);

			_shareMsgStoreLink = "https://play.google.com/store/apps/details?id=com.evneren.courage";

			// Terminates the decoration generator's current state, if there is one.
			if (Controller.DecorationsGeneratorStateMachine.State != null)
			{
				Controller.DecorationsGeneratorStateMachine.State.Terminate(false);
			}

			View.StopMusic();

			// Whole steps of the girl's lifetime, truncated: with a step duration of 0.5 and a
			// TimeOfLife of 12.3, 24.6 becomes 24.
			_girlStepsCount = (int)(Controller.Girl.Model.TimeOfLife / GirlModel.kOneStepTimeDuration);

			if (Params.GameOverType == EGameOverType.GirlWin)
			{

				DOVirtual.DelayedCall(0.5f, () =>
				{
					// The delayed call runs even after the state stops, so it does nothing once
					// IsRunning is false.
					if (!this.IsRunning)
					{
						return;
					}

					AppView.Instance
						.AnimatedShowBlackForegroundFader()
						.OnComplete(() =>
						{
							// Unlocking story
							if (!AppModel.Instance.SavableConfigs.PlayerSavableConfig.Player.MapBosesStoriesToUnlockStatus[Model.CurrentWorldType])
							{
								AppModel.Instance.SavableConfigs.PlayerSavableConfig.Player.MapBosesStoriesToUnlockStatus[Model.CurrentWorldType] = true;
								AppModel.Instance.SavableConfigs.Save();
							}

							Boolean isShowAd = false;

							// WorldsOrderList[1] is the second world in order. An ad is shown only
							// when finishing that world and only if an ad is loaded; the story
							// then waits for the ad-close event.
							if (Model.CurrentWorldType == AppModel.Instance.StaticConfigs.GameSettingsStaticConfig.WorldsOrderList[1]) {
								
								if(MonoSingleton<AdsService>.Instance.IsLoaded)
								{
									MonoLog.Log(MonoLogChannel.Core, "Showing Interstitial ad on Level2 before story text.");
									isShowAd = true;
									// Subscribed before ShowInterstitial so an immediate close is
									// not missed; the handler unsubscribes itself.
									MonoSingleton<AdsService>.Instance.OnInterstitialAdDidClose_Event += OnInterstitialAdDidClose_Handler;
									MonoSingleton<AdsService>.Instance.ShowInterstitial();
								}
								else
								{
									MonoLog.Log(MonoLogChannel.Core, "Interstitial ad NOT loaded on Level2 before story text.");
								}
							}
								
							if (!isShowAd) {
								
								ShowStoryTextAfterAdsOnLevelCompleted();
							}

						});
				}, false);

			}
			else
			{
				// Game-over types other than GirlWin and GirlDied open no popup here.
				if (Params.GameOverType == EGameOverType.GirlDied)
				{
						AppModel.Instance.SavableConfigs.PlayerSavableConfig.Player.AmountOfDeaths++;

						AppModel.Instance.SavableConfigs.Save();

						DOVirtual.DelayedCall(3f, () =>
						{
							if (!IsRunning)
							{
								return;
							}


							// True on every tenth death while the setting is on: a death count of
							// 20 gives true and 21 gives false. ForceRateGamePopUp bypasses both
							// checks.
							bool needToShowRateGamePopUp = AppModel.Instance.SavableConfigs.AppSettingsSavableConfig.NeedToShowRateGamePopUp 
								&& AppModel.Instance.SavableConfigs.PlayerSavableConfig.Player.AmountOfDeaths % 10 == 0;

							if (Params.ForceRateGamePopUp || needToShowRateGamePopUp)
							{
								OpenRateGamePopUp();
							}
							else
							{
								OpenGameOverPopUp(false);
							}

						}, false);
				}
			}

		}

		void OnInterstitialAdDidClose_Handler()
		{
			MonoSingleton<AdsService>.Instance.OnInterstitialAdDidClose_Event -= OnInterstitialAdDidClose_Handler;
			ShowStoryTextAfterAdsOnLevelCompleted();
		}

		void ShowStoryTextAfterAdsOnLevelCompleted()
		{

			// The fader shown at the start of the win path is hidden so the story text is visible.
			AppView.Instance.InstantlyHideBlackForegroundFader();

			GameShowStoryTextCommand command = Controller.ExecuteGameShowStoryTextCommand(
				new GameShowStoryTextCommand.ParamsClass(Model.CurrentWorldType));
			command.GetAsyncTokenAdapter<GameShowStoryTextCommand>().AddResponder(
				new Responder<GameShowStoryTextCommand>(this.OnWorldStoryTextShowed));
			command.OnStoryReady_Event += this.OnWorldStoryTextCommandStoryReady;

		}

		void OnWorldStoryTextCommandStoryReady(GameShowStoryTextCommand obj)
		{
			obj.OnStoryReady_Event -= this.OnWorldStoryTextCommandStoryReady;

			// Once the story is ready, the girl switches to idle walking while the text plays.
			Controller.Girl.ApplyIdleWalkState();
		}

		void OnWorldStoryTextShowed(GameShowStoryTextCommand obj)
		{
			// After the last world the popup opens as a win. Otherwise the scene reloads instantly
			// with the next world and the current girl model, which GameInitState uses instead of
			// the initial model.
			if (AppModel.Instance.StaticConfigs.GameSettingsStaticConfig.IsWorldTypeLast(Model.CurrentWorldType))
			{
				AppView.Instance.InstantlyShowBlackForegroundFader();

				this.OpenGameOverPopUp(true);
			}
			else
			{
				AppView.Instance.InstantlyShowBlackForegroundFader();

				Controller.InstantlyReloadScene(
					new GameSceneController.ParamsClass(
						AppModel.Instance.StaticConfigs.GameSettingsStaticConfig.GetNextWorldType(Model.CurrentWorldType), false, Controller.Girl.Model));
			}
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();

			// Removes the wallpaper edge that GameInitState registered for parallax, when one
			// exists.
			if (View.GoLastCreatedWallpaperXEdge != null) {
				View.ParallaxController.RemoveObjFromXYParallaxing(View.GoLastCreatedWallpaperXEdge.transform);
			}

			if (_gameOverPopUp != null)
			{
				_gameOverPopUp.OnExitBtnClicked_Event -= this.OnExitBtnClicked_Handler;
				_gameOverPopUp.OnRestartBtnClicked_Event -= this.OnRestartBtnClicked_Handler;
				_gameOverPopUp.OnShareBtnClicked_Event -= this.OnShareBtnClicked_Handler;
			}

			// CloseRateGamePopUp returns early if no rate popup was opened.
			this.CloseRateGamePopUp();
		}

		void OpenGameOverPopUp(bool isGameWin)
		{
			// With a loaded ad, IsShowAdsOnGameOver flips and is saved on each call. Ads therefore
			// appear on every other such popup: a value of true shows an ad and sets false, and
			// the next call skips the ad and sets true.
			if (MonoSingleton<AdsService>.Instance.IsLoaded)
			{
				if (AppModel.Instance.SavableConfigs.AppSettingsSavableConfig.IsShowAdsOnGameOver)
				{
					_isShowingAdOnGameOver = true;
					MonoLog.Log(MonoLogChannel.Core, "Showing Interstitial ad on GameOverPopUp.");

					// The ad is shown 1 second after the popup opens, and the restart lock is
					// released 2 seconds after that.
					DOVirtual.DelayedCall(1, () =>
					{
						if (IsRunning)
						{
							MonoSingleton<AdsService>.Instance.ShowInterstitial();
						}
					}, false);

					DOVirtual.DelayedCall(3, () =>
					{
						if (IsRunning)
						{
							_isShowingAdOnGameOver = false;
						}
					}, false);
				}
				else
				{
					MonoLog.Log(MonoLogChannel.Core, "Not showing Interstitial ad on GameOverPopUp.");
				}

				AppModel.Instance.SavableConfigs.AppSettingsSavableConfig.IsShowAdsOnGameOver = !AppModel.Instance.SavableConfigs.AppSettingsSavableConfig.IsShowAdsOnGameOver;
				AppModel.Instance.SavableConfigs.Save();
			}
			else
			{
				MonoLog.Log(MonoLogChannel.Core, "Interstitial ad NOT loaded on GameOverPopUp.");
			}

			// The popup is reused from the factory cache; its handlers are removed in
			// OnReleaseResources.
			_gameOverPopUp = UIManager.OpenPopUpFromCachedPopUp<GameOverPopUp>(Singleton<GenericFactory>.Instance.GameOverPopUp_Cached,
				new GameOverPopUp.ParamsClass(_girlStepsCount, isGameWin));
			_gameOverPopUp.OnExitBtnClicked_Event += this.OnExitBtnClicked_Handler;
			_gameOverPopUp.OnRestartBtnClicked_Event += this.OnRestartBtnClicked_Handler;
			_gameOverPopUp.OnShareBtnClicked_Event += this.OnShareBtnClicked_Handler;
		}

		void OpenRateGamePopUp()
		{
			_rateGamePopUp = UIManager.OpenPopUpFromCachedPopUp<RateGamePopUp>(Singleton<GenericFactory>.Instance.RateGamePopUp_Cached,
				new RateGamePopUp.ParamsClass());
			_rateGamePopUp.OnNoBtnClicked_Event += this.On_RateGamePopUp_NoBtnClicked_Handler;
			_rateGamePopUp.OnRemindLaterBtnClicked_Event += this.On_RateGamePopUp_RemindLaterBtnClicked_Handler;
			_rateGamePopUp.OnOkBtnClicked_Event += this.On_RateGamePopUp_OkBtnClicked_Handler;
		}

		void CloseRateGamePopUp()
		{
			if (_rateGamePopUp == null)
			{
				return;
			}

			_rateGamePopUp.OnNoBtnClicked_Event -= this.On_RateGamePopUp_NoBtnClicked_Handler;
			_rateGamePopUp.OnRemindLaterBtnClicked_Event -= this.On_RateGamePopUp_RemindLaterBtnClicked_Handler;
			_rateGamePopUp.OnOkBtnClicked_Event -= this.On_RateGamePopUp_OkBtnClicked_Handler;

			_rateGamePopUp.Close();
		}

		//========================================
		// Handlers
		//----------------------------------------
		void OnExitBtnClicked_Handler(GameOverPopUp popUp)
		{
			View.StopMusic();

			// IsGameWin is taken from the popup's params before the popup is closed.
			Boolean isGameWin = popUp.Params.IsGameWin;
			popUp.Close();

			// A win plays the closing story text and loads the menu once its fade-out starts; a
			// loss fades to black and then loads the menu.
			if (isGameWin)
			{

				AppView.Instance.InstantlyHideBlackForegroundFader();

				GameShowStoryTextCommand command = Controller.ExecuteGameShowStoryTextCommand(
					new GameShowStoryTextCommand.ParamsClass(false));
				command.OnFadeOutAnimationStarted_Event += OnGameEndStoryTextStartFadeOut;
			}
			else
			{
				AppView.Instance
					.AnimatedShowBlackForegroundFader()
					.OnComplete(() =>
					{

						View.StopMusic();
							
						Controller.LoadScene<MenuSceneController>(
							new MenuSceneController.ParamsClass());
					});
			}
		}

		void OnGameEndStoryTextStartFadeOut(GameShowStoryTextCommand obj)
		{
			// Unsubscribes itself so the menu load is triggered only once per command.
			obj.OnFadeOutAnimationStarted_Event -= OnGameEndStoryTextStartFadeOut;

			AppView.Instance
				.AnimatedShowBlackForegroundFader()
				.OnComplete(() =>
				{
					View.StopMusic();
					Controller.LoadScene<MenuSceneController>(
						new MenuSceneController.ParamsClass());
				});
		}

		void OnShareBtnClicked_Handler(GameOverPopUp popUp)
		{
			// Fills the step count and then the store link into kShareMsgFormat.
			MonoCommand.ExecuteOn<NativeShareCommand>(gameObject,
				new NativeShareCommand.ParamsClass(string.Format(kShareMsgFormat, _girlStepsCount, _shareMsgStoreLink)));
		}

		void OnRestartBtnClicked_Handler(GameOverPopUp popUp)
		{
			// Ignored while the game-over ad is pending.
			if (_isShowingAdOnGameOver)
			{
				return;
			}

			popUp.Close();
			// Restart always begins at the first world with a null girl model, so GameInitState
			// falls back to the initial girl model.
			Controller.AnimatedReloadScene(new GameSceneController.ParamsClass(AppModel.Instance.StaticConfigs.GameSettingsStaticConfig.WorldsOrderList[0], false, null), null);
		}

		void On_RateGamePopUp_NoBtnClicked_Handler(RateGamePopUp popUp)
		{
			// No and Ok both turn the rate popup off for good; Remind Later keeps the setting, so
			// the popup can return at the next tenth death.
			AppModel.Instance.SavableConfigs.AppSettingsSavableConfig.NeedToShowRateGamePopUp = false;
			AppModel.Instance.SavableConfigs.Save();

			this.CloseRateGamePopUp();
			this.OpenGameOverPopUp(false);
		}

		void On_RateGamePopUp_RemindLaterBtnClicked_Handler(RateGamePopUp popUp)
		{
			// Each rate-popup answer ends by opening the game-over popup as a loss.
			this.CloseRateGamePopUp();
			this.OpenGameOverPopUp(false);
		}

		void On_RateGamePopUp_OkBtnClicked_Handler(RateGamePopUp popUp)
		{
			AppModel.Instance.SavableConfigs.AppSettingsSavableConfig.NeedToShowRateGamePopUp = false;
			AppModel.Instance.SavableConfigs.Save();

			this.CloseRateGamePopUp();

			this.OpenGameOverPopUp(false);

			// Opens the app's store page after the game-over popup has been opened.
			Application.OpenURL("market://details?id=com.evneren.courage");
		}

		//========================================
		// Methods
		//----------------------------------------
		void TakeScreenshotAndShare()
		{
			// The screenshot name is built from the current time; sharing runs when the command's
			// async token responds.
			TakeScreenshotCommand takeScreenshot1Command =
				MonoCommand.Execute<TakeScreenshotCommand>(
					new TakeScreenshotCommand.ParamsClass(string.Format(
					"MXscreenshot_{0}", System.DateTime.Now.ToString("MM-dd-yy_hh-mm-ss")),
						View.MainCamera)
					);


			takeScreenshot1Command.GetAsyncTokenAdapter<TakeScreenshotCommand>().AddResponder(
				new Responder<TakeScreenshotCommand>(OnScreenshot1Taken));
		}

		void OnScreenshot1Taken(TakeScreenshotCommand obj)
		{
			// Shares the same message as the share button, together with the screenshot result.
			MonoCommand.ExecuteOn<NativeShareCommand>(gameObject,
				new NativeShareCommand.ParamsClass(string.Format(kShareMsgFormat, _girlStepsCount, _shareMsgStoreLink), obj.Result));
		}
	}
}
