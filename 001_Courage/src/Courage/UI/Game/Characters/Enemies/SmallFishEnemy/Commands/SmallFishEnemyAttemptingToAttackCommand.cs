/*
 * Small fish attack attempt that also ends when the girl jumps over the fish. It listens to
 * OnJumpedOverByGirlEvent from start until release, and on that event sets Result to true and
 * finishes.
 */
using Courage.UI.Game.Characters.Enemies.CommonEnemy.Commands;
using SyroLio.Core;

namespace Courage.UI.Game.Characters.Enemies.SmallFishEnemy.Commands
{
    public class SmallFishEnemyAttemptingToAttackCommand : CommonEnemyAttemptingToAttackCommand
    {
        public new SmallFishEnemyController Controller
        {
            get { return (SmallFishEnemyController) base.Controller; }
        }
        
        protected override void OnStart(object[] args)
        {
            base.OnStart(args);
            
            Controller.OnJumpedOverByGirlEvent += OnJumpedOverByGirlEHandler;
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            
            // Unsubscribing on release keeps a finished command from reacting to later jumps over
            // the same fish.
            Controller.OnJumpedOverByGirlEvent -= OnJumpedOverByGirlEHandler;
        }

        private void OnJumpedOverByGirlEHandler()
        {
            Result = true;
            FinishCommand();
        }
    }
}
