/*
 * Plays the crawling enemy's "Walk" clip and restarts it each time a play completes, so the walk
 * repeats through the completion responder.
 */
using Courage.UI.Game.Characters.Enemies.Crawling1Enemy;
using SyroLio.Core;
using SyroLio.UI.Commands;

namespace Courage.UI.Game.Characters.Enemies.Crawling1Enemy.AnimationStates
{
    public class Crawling1EnemyMoveAnimationState : Crawling1EnemyAnimationState<object[], object>
    {
        public Crawling1EnemyMoveAnimationState()
        {
        }

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);

            PlayAnimation();
        }

        private void PlayAnimation()
        {
            // Repetition comes from the responder calling PlayAnimation again, not from the
            // command itself.
            StateMachine.Execute<PlayAnimationCommand>(new PlayAnimationCommand.Parameters(FbxAnimation, "Walk", false, true))
                .AsyncToken.AddResponder(new Responder<StateCommand>(obj =>
                {
                    PlayAnimation();
                }));
        }
    }
}
