/*
 * Base for the gameplay states. It supplies the helpers that GamePlayVsEnemiesState and
 * GamePlayVsBossState call on start to set the camera and the girl's walk. It also provides a
 * handler that ends the game when the girl dies.
 */
using UnityEngine;
using UnityEngine.UI;
using Courage.Enums;
using Courage.UI.Game.Characters.Girl;
using Courage.Enums.Game;
using Courage.UI.Game.Commands;
using Courage.UI.Game.Commands.GenerateEnemies;
using Courage.UI.Components;
using DG.Tweening;
using Courage.UI.IndependentCommands;
using Courage.UI.Game.Factories;
using Courage.UI.Game.DecorationsGenerator.Commands;
using Courage.UI.Game.DecorationsGenerator;
using Courage.UI.Game.DecorationsGenerator.States;
using Courage.Sound.SoundManagers.GlobalSoundManager;
using Courage.UI.Game.CCamera.States;

namespace Courage.UI.Game.States
{
	public abstract class GameState<TInput> : GameStateCommand<TInput, object>
	{
		#region Try's methods

            protected void CameraApplyFollowGirlState()
            {
			// Both gameplay states start the camera with the standard framing.
			View.CCameraController.ApplyFollowGirlState(new CCameraFollowGirlState.ParamsClass(Controller.Girl, CCameraFollowGirlState.kStandartTargetMountXFromLeftOffset, CCameraFollowGirlState.kStandartTargetMountYFromCenterToBotOffset, CCameraFollowGirlState.kStandartSmoothDampSmoothTime));
            }

            protected void GirlApplyWalkState()
            {
                // The walking vector is copied from the model before the walk state is applied, so
                // the walk begins in the model's direction.
                Controller.Girl.WalkingVector = Model.MovingVector;
                Controller.Girl.ApplyWalkState();
            }

            /// <summary>
            /// Maps the girl's death to the GirlDied game-over type.
            /// </summary>
            protected void OnGirlDied(GirlController girlController)
            {
                Controller.ApplyGameOverState(new GameOverState.ParamsClass(EGameOverType.GirlDied));
            }

		#endregion
	}
}
