/*
 * Plays the view's death animation, then raises the controller's OnDie. If the view returns no
 * command, OnDie is raised at once. Otherwise it waits for the animation command, and is skipped
 * if this state stopped running before the command responded.
 */
using SyroLio.Core;
using SyroLio.UI.Commands;

namespace Courage.UI.Game.Characters.Enemies.BaseEnemy.States
{
	public class EnemyDeadState : EnemyState<object[], object>
	{
	    protected override void OnStart (object[] args)
		{
			base.OnStart(args);

            StateCommand command = View.PlayDeathAnimation();
            if (command == null)
            {
                OnAnimationFinished(command);
                return;
            }

            command.AsyncToken.AddResponder(new Responder<StateCommand>(OnAnimationFinished));
		}

        void OnAnimationFinished(StateCommand obj)
        {
            if (IsRunning)
                ActionUtils.SafeInvoke(Controller.OnDie, Controller);
        }
	}
}
