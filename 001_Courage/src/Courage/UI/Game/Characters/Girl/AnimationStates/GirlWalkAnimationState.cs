/*
 * An animation state that starts the Walk clip through the animation state machine and finishes
 * with true when that play command responds.
 */
using SyroLio.Core;
using SyroLio.UI.Commands;

namespace Courage.UI.Game.Characters.Girl.AnimationStates
{
	public class GirlWalkAnimationState : GirlAnimationState<object[], object>
	{
		public GirlWalkAnimationState()
		{
		}

		protected override void OnStart(object[] args)
		{
			base.OnStart(args);

			StateMachine.Execute<PlayAnimationCommand>(new PlayAnimationCommand.Parameters(FbxAnimation, "Walk", true, true)).AsyncToken.AddResponder(new Responder<StateCommand>(OnAnimationSucces));
		}

		#region private

		private void OnAnimationSucces(StateCommand obj)
		{
			FinishCommand(true);
		}

		#endregion
	}
}
