/*
 * Plays the granny boss's "CakeScream" clip once. When the clip completes, it finishes the
 * animation state with true.
 */
using Courage.UI.Game.Characters.Enemies.GrannyBossEnemy.AnimationStates;
using SyroLio.Core;
using SyroLio.UI.Commands;

namespace Courage.UI.Game.Characters.Enemies.GrannyBossEnemy.AnimationStates
{
    public class GrannyBossEnemyHappyWhenGirlDiedAnimationState : GrannyBossEnemyAnimationState<object[], object>
    {
        public GrannyBossEnemyHappyWhenGirlDiedAnimationState()
        {
        }

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);
            StateMachine.Execute<PlayAnimationCommand>(new PlayAnimationCommand.Parameters(FbxAnimation, "CakeScream", false, true))
                .AsyncToken.AddResponder(new Responder<StateCommand>(OnAnimationSucces));
        }

        private void OnAnimationSucces(StateCommand obj)
        {
            FinishCommand(true);
        }
    }
}
