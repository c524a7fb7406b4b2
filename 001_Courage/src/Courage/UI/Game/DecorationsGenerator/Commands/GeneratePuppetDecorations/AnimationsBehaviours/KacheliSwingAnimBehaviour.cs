/*
 * Copies SwingPower into the animator's float parameter of the same name each time this state is
 * entered. Later changes apply only on the next entry.
 */
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GeneratePuppetDecorations.AnimationsBehaviours
{
	public class KacheliSwingAnimBehaviour : StateMachineBehaviour
	{
		[HideInInspector]
		public float SwingPower = 0.0f;


		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			animator.SetFloat("SwingPower", this.SwingPower);
		}
	}
}
