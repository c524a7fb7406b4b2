/*
 * An animation state that plays JumpFly, starts Land from JumpFly's responder, and finishes with
 * true only after Land responds, so the two clips always run in sequence.
 */
using SyroLio.Core;
using SyroLio.UI.Commands;

namespace Courage.UI.Game.Characters.Girl.AnimationStates
{
	public class GirlJumpAnimationState : GirlAnimationState<object[], object>
	{
		public GirlJumpAnimationState()
		{
		}

		public float JumpAnimationLength { get; private set; }
		public float LandAnimationLength { get; private set; }

		/// <summary>
		/// Both clip lengths are read once here from FbxAnimation and exposed read-only through the
		/// two properties.
		/// </summary>
		protected override void Awake()
		{
			base.Awake();

			JumpAnimationLength = FbxAnimation["JumpFly"].length;
			LandAnimationLength = FbxAnimation["Land"].length;
		}

		protected override void OnStart(object[] args)
		{
			base.OnStart(args);

			StateMachine.Execute<PlayAnimationCommand>(new PlayAnimationCommand.Parameters(FbxAnimation, "JumpFly", false, true)).AsyncToken.AddResponder(new Responder<StateCommand>(OnJumpAnimationSucces));
		}

		#region private

		private void OnJumpAnimationSucces(StateCommand obj)
		{
			StateMachine.Execute<PlayAnimationCommand>(new PlayAnimationCommand.Parameters(FbxAnimation, "Land", false, false)).AsyncToken.AddResponder(new Responder<StateCommand>(OnLandAnimationSucces));
		}

		private void OnLandAnimationSucces(StateCommand obj)
		{
			FinishCommand(true);
		}

		#endregion
	}
}
