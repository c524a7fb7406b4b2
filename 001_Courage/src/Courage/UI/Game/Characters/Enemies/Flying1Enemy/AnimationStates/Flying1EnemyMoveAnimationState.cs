/*
 * Starts the flying enemy's "Fly" clip when the state begins. It registers no completion responder
 * and never calls FinishCommand itself.
 */
using Courage.UI.Game.Characters.Enemies.CommonEnemy;
using SyroLio.UI.Commands;

namespace Courage.UI.Game.Characters.Enemies.Flying1Enemy.AnimationStates
{
    public class Flying1EnemyMoveAnimationState : CommonEnemyAnimationState<object[], object>
    {
        public Flying1EnemyMoveAnimationState()
        {
        }

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);
            StateMachine.Execute<PlayAnimationCommand>(new PlayAnimationCommand.Parameters(FbxAnimation, "Fly", true, true));
        }
    }
}
