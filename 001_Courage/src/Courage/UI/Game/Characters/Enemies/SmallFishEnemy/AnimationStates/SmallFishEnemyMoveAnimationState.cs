/*
 * Move state for the small fish. After the base start, it plays the "Idle" clip through
 * PlayAnimationCommand with both boolean flags set.
 */
using Courage.UI.Game.Characters.Enemies.CommonEnemy;
using SyroLio.Core;
using SyroLio.UI.Commands;

namespace Courage.UI.Game.Characters.Enemies.SmallFishEnemy.AnimationStates
{
    public class SmallFishEnemyMoveAnimationState : CommonEnemyAnimationState<object[],object>
    {
        protected override void OnStart(object[] args)
        {
            base.OnStart(args);
            
            StateMachine.Execute<PlayAnimationCommand>(new PlayAnimationCommand.Parameters(FbxAnimation, "Idle", true, true));
        }
    }
}
