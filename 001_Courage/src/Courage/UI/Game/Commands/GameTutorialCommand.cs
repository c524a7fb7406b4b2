/*
 * Pauses the game to show one tutorial pop-up and resumes when the player continues. The tutorial
 * type comes from ParamsClass. Continuing marks that tutorial completed in the saved player data,
 * so the completion checks in the enemy generators do not schedule it again.
 */
using System;
using Courage.Enums;
using Courage.UI.Game.Factories;
using Courage.UI.Game.Characters;
using Courage.UI.Game.PopUps;
using SyroLio.Core;
using SyroLio.UI;
using UnityEngine.UI;

namespace Courage.UI.Game.Commands
{
	public class GameTutorialCommand : GameCommand<GameTutorialCommand.ParamsClass,object>
	{
		private GameTutorialPopUp _gameTutorialPopUp;
		public GameTutorialCommand()
		{

		}

		protected override void OnAwake(Object[] args)
		{
			base.OnAwake(args);
			Controller.AnimatedChangeTimeScale (UnityEngine.Time.timeScale, 0f, 0.5f);
			// The time scale starts ramping toward 0 before the pop-up opens, and the pop-up gets
			// the requested tutorial type.
			_gameTutorialPopUp = UIManager.OpenPopUpFromCachedPopUp<GameTutorialPopUp> (Singleton<GenericFactory>.Instance.GameTutorialPopUp_Cached,new GameTutorialPopUp.ParamsClass(Params.TutorialType));
			_gameTutorialPopUp.OnContinueBtnClicked_Event+= OnContinueBtnClicked_Handler;
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();
			_gameTutorialPopUp.OnContinueBtnClicked_Event-= OnContinueBtnClicked_Handler;
		}

		private void OnContinueBtnClicked_Handler(GameTutorialPopUp popUp)
		{
			// The tutorial type is read back from the pop-up's own params, and the map entry is
			// set to true before saving.
			AppModel.Instance.SavableConfigs.PlayerSavableConfig.Player.MapTutorialsToCompletionStatus[popUp.Params.TutorialType] = true;
			AppModel.Instance.SavableConfigs.Save ();

			// Time scale is brought back to 1 with a duration of 0.8, matching the pause command's
			// resume.
			Controller.AnimatedChangeTimeScale (UnityEngine.Time.timeScale, 1f, 0.8f);
			popUp.Close ();
			FinishCommand ();
		}



		public class ParamsClass
		{
			public readonly ETutorialType TutorialType;

			public ParamsClass(ETutorialType tutorialType)
			{
				TutorialType = tutorialType;
			}
		}
	}
}
