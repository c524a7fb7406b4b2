/*
 * An abstract base for girl animation states that passes through the controller's animation state
 * machine and its Animation.
 */
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.Characters.Girl
{
	public abstract class GirlAnimationState<TInput, TResult> : StateCommandWithGetComponentController<GirlView, TInput, TResult>
	{
		protected GirlAnimationState()
		{
		}

		public StateMachine StateMachine { get { return Controller.AnimationStateMachine; } }
		public Animation FbxAnimation { get { return Controller.FbxAnimation; } }
	}
}
