/*
 * Plays the fish boss's "LaunchFish" clip once. When the clip completes, it finishes the animation
 * state with true, completing the token that PlayAttackAnimation returns.
 */
using Courage.UI.Game.Characters.Enemies.FishBossEnemy.AnimationStates;
using SyroLio.Core;
using SyroLio.UI.Commands;

namespace Courage.UI.Game.Characters.Enemies.FishBossEnemy.AnimationStates
{

    public class FishBossEnemyAttackAnimationState : FishBossEnemyAnimationState<object[], object>
    {
        public FishBossEnemyAttackAnimationState()
        {
        }

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);
            StateMachine.Execute<PlayAnimationCommand>(new PlayAnimationCommand.Parameters(FbxAnimation, "LaunchFish", false, true))
                .AsyncToken.AddResponder(new Responder<StateCommand>(OnAnimationSucces));
        }

        private void OnAnimationSucces(StateCommand obj)
        {
            // Finishing with true signals completion to anything waiting on this state's token.
            FinishCommand(true);
        }
    }
}
