/*
 * Copies AmplitudePower into the animator's float parameter of the same name on each entry into
 * this state. Later changes wait for the next entry.
 */
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GeneratePuppetDecorations.AnimationsBehaviours
{
	public class BaloonFlyAnimBehaviour : StateMachineBehaviour
	{
		[HideInInspector]
		public float AmplitudePower = 0.0f;


		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			animator.SetFloat("AmplitudePower", this.AmplitudePower);
		}
	}
}
