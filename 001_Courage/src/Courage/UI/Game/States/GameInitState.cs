/*
 * Sets up a game session: it builds the GameModel from the scene's moving direction and the
 * requested world type, wires the view and input, initializes the factory and sound singletons,
 * and caches the world's resources in two parts. When story text is requested, the story command
 * drives the rest: its ready event runs the second preparation part and shows the continue button,
 * and its completion starts the enemies gameplay state. Without story text both steps run at once.
 * The second part creates the girl, so it runs before gameplay begins, and GameOverState later
 * reads that girl.
 */
using Courage.Domain.Game;
using SyroLio.Core;
using Courage.UI.Game.Characters.Girl;
using Courage.UI.Game.Factories;
using UnityEngine;

namespace Courage.UI.Game.States
{
	public sealed class GameInitState : GameState<object[]>
	{
		public GameInitState() : base()
		{
		}

		//========================================
		//	Overriden/Virtual Methods
		//----------------------------------------
		protected override void OnStart(object[] args)
		{
			base.OnStart(args);

			// init GameModel
			Controller.Model = new GameModel(this.CalculateMovingVector(),
			                                 Controller.Params.WorldType);

			View.Model = this.Model;

			View.LevelProgressIndicatorController.Init (Model.CurrentWorldType);
			View.BossHealthBarController.Hide();

			// init InputController
			Controller.InputController.Init(View.MainCamera);

			Singleton<WorldAttributesFactory>.Initialize();

			Singleton<CharactersFactory>.Initialize();

			Singleton<GenericFactory>.Initialize();

			MonoSingleton<Courage.Sound.SoundManagers.GlobalSoundManager.GlobalSoundManager>.Initialize();

			// Both factories get the view's depth container here, before PrepareGameScenePart2
			// asks them to create the background, vignette and girl.
			Singleton<WorldAttributesFactory>.Instance.Depths2DContainer = View.Depths2DContainer;
			Singleton<CharactersFactory>.Instance.Depths2DContainer = View.Depths2DContainer;

			Controller.CacheResourcesForWorldTypePart1(Model.CurrentWorldType);

			if (Controller.Params.ShowStoryText)
			{
				// The fader is hidden instantly so the story text is visible;
				// ApplyGamePlayVsEnemiesState later shows it again and animates it away.
				AppView.Instance.InstantlyHideBlackForegroundFader();

				GameShowStoryTextCommand command = Controller.ExecuteGameShowStoryTextCommand(
				new GameShowStoryTextCommand.ParamsClass(true));
				command.GetAsyncTokenAdapter<GameShowStoryTextCommand>().AddResponder(
					new Responder<GameShowStoryTextCommand>(this.OnStoryTextShowed));
				command.OnStoryReady_Event += this.OnStoryReady_Handler;
			}
			else
			{
				this.PrepareGameScenePart2();
				this.ApplyGamePlayVsEnemiesState();
			}
		}

		//========================================
		//	Handlers
		//----------------------------------------
		void PrepareGameScenePart2()
		{

			Controller.CacheResourcesForWorldTypePart2 (Model.CurrentWorldType);

			Singleton<WorldAttributesFactory>.Instance.CreateBlackBackground(View.MainCamera);

			
			
			View.DefaultForegroundVignette = Singleton<WorldAttributesFactory>.Instance.CreateForegroundVignette(View.MainCamera).GetComponent<SpriteRenderer>();


			GirlModel girlModel;
			// A girl model passed in the params takes priority over the configured initial one.
			// GameOverState passes the current girl model when moving to the next world, and null
			// on restart.
			if (Controller.Params.GirlModel != null)
			{
				girlModel = Controller.Params.GirlModel;
			}
			else
			{
				girlModel = AppModel.Instance.StaticConfigs.CharactersStaticConfig.InitialGirlModel;
			}
			// init girl
			Controller.Girl = Singleton<CharactersFactory>.Instance.CreateGirl();
			Controller.Girl.Init(girlModel, Controller.InputController);
			Controller.Girl.OnDie += this.OnGirlDied;

			MonoCommand.ExecuteOn<Commands.GameUpdateViewUI>(gameObject);

			// The wallpaper edge is moved to the wallpapers' depth and registered for parallax;
			// GameOverState removes it again when releasing resources.
			MGTransformUtils.SetPosZ (View.GoLastCreatedWallpaperXEdge.transform, View.Depths2DContainer.Wallpapers.position.z);
			View.ParallaxController.AddObjForXYParallaxing(View.GoLastCreatedWallpaperXEdge.transform);



		}

		void ApplyGamePlayVsEnemiesState()
		{
			// Showing the fader instantly and then animating it away always gives a fade-in from
			// black, whatever state it was in.
			AppView.Instance.InstantlyShowBlackForegroundFader();
			AppView.Instance.AnimatedHideBlackForegroundFader();
			Controller.ApplyGamePlayVsEnemiesState(new GamePlayVsEnemiesState.ParamsClass(true, false));
			View.PlayMusicOnGameInit();
		}

		void OnStoryReady_Handler(GameShowStoryTextCommand obj)
		{
			this.PrepareGameScenePart2();
			obj.AnimatedShowContinueBtn();
		}

		void OnStoryTextShowed(GameShowStoryTextCommand obj)
		{
			ApplyGamePlayVsEnemiesState();
		}

		//========================================
		// Methods
		//----------------------------------------
		Vector3 CalculateMovingVector()
		{
			// Unit direction from the start point to the end point, e.g. start (0,0,0) and end
			// (0,-3,4) give (0,-0.6,0.8).
			return Vector3.Normalize(View.EndPointOfMovingVector.position - View.StartPointOfMovingVector.position);
		}
	}
}
