/*
 * Plays the flying enemy's "Attack" clip once. When the clip completes, it finishes the animation
 * state with true, completing the token that PlayAttackAnimation returns.
 */
using Courage.UI.Game.Characters.Enemies.CommonEnemy;
using SyroLio.Core;
using SyroLio.UI.Commands;

namespace Courage.UI.Game.Characters.Enemies.Flying1Enemy.AnimationStates
{
    public class Flying1EnemyAttackAnimationState : CommonEnemyAnimationState<object[], object>
    {
        public Flying1EnemyAttackAnimationState()
        {
        }

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);
            StateMachine.Execute<PlayAnimationCommand>(new PlayAnimationCommand.Parameters(FbxAnimation, "Attack", false, true))
                .AsyncToken.AddResponder(new Responder<StateCommand>(OnAnimationSucces));
        }

        private void OnAnimationSucces(StateCommand obj)
        {
            FinishCommand(true);
        }
    }
}
