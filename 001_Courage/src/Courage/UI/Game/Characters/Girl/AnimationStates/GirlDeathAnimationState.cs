/*
 * An animation state that plays the Death clip on the girl's Animation through the animation state
 * machine and finishes with true when that play command responds.
 */
using SyroLio.Core;
using SyroLio.UI.Commands;

namespace Courage.UI.Game.Characters.Girl.AnimationStates
{
	public class GirlDeathAnimationState : GirlAnimationState<object[], object>
	{
		public GirlDeathAnimationState()
		{
		}

		protected override void OnStart(object[] args)
		{
			base.OnStart(args);

			StateMachine.Execute<PlayAnimationCommand>(new PlayAnimationCommand.Parameters(FbxAnimation, "Death", 0, false)).AsyncToken.AddResponder(new Responder<StateCommand>(OnAnimationSucces));
		}

		#region private

		private void OnAnimationSucces(StateCommand obj)
		{
			FinishCommand(true);
		}

		#endregion
	}
}
