/*
 * An animation state that plays the GetHit clip through the animation state machine and finishes
 * with true as soon as that play command responds.
 */
using SyroLio.Core;
using SyroLio.UI.Commands;

namespace Courage.UI.Game.Characters.Girl.AnimationStates
{
	public class GirlGetHitAnimationState : GirlAnimationState<object[], object>
	{
		public GirlGetHitAnimationState()
		{
		}

		protected override void OnStart(object[] args)
		{
			base.OnStart(args);

			StateMachine.Execute<PlayAnimationCommand>(new PlayAnimationCommand.Parameters(FbxAnimation, "GetHit", 0, false)).AsyncToken.AddResponder(new Responder<StateCommand>(OnAnimationSucces));
		}

		#region private

		private void OnAnimationSucces(StateCommand obj)
		{
			FinishCommand(true);
		}

		#endregion
	}
}
