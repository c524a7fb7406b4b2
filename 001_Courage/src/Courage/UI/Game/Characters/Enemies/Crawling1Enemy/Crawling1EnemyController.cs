/*
 * Controls the crawling enemy. It supplies the crawling move and attack-attempt commands that
 * CommonEnemyAttackState starts through the overridable controller methods. It also raises
 * OnJumpedOverByGirlEvent from NotifyJumpedOverByGirl, which
 * Crawling1EnemyAttemptingToAttackCommand listens to so it can end its attempt early.
 */
using Courage.UI.Game.Characters.Enemies.CommonEnemy;
using Courage.UI.Game.Characters.Enemies.Crawling1Enemy.Commands;
using UnityEngine;
using SyroLio.Core;
using Courage.UI.Game.Characters.Girl;

namespace Courage.UI.Game.Characters.Enemies.Crawling1Enemy
{
    public class Crawling1EnemyController : CommonEnemyController
    {
        public event System.Action OnJumpedOverByGirlEvent;

        public Crawling1EnemyController()
        {
        }

        public new Crawling1EnemyView View
        {
            get
            {
                return (Crawling1EnemyView)base.View;
            }
        }

        public void NotifyJumpedOverByGirl()
        {
            OnJumpedOverByGirlEvent.SafeInvoke();
        }

        public override StateCommand ExecuteEnemyMoveToTargetCommand(Vector3 walkingVector, GirlController target)
        {
            // Only the walking vector is passed; the target argument is dropped, so the crawler
            // moves in a straight line.
            return StateMachine.Execute<Crawling1EnemyMoveToTargetCommand>(new object[] { new Crawling1EnemyMoveToTargetCommand.ParamsClass(walkingVector) });
        }

        public override StateCommand ExecuteEnemyAttemptingToAttackCommand()
        {
            // Started with no parameters; the command ends itself on the jumped-over event.
            return StateMachine.Execute<Crawling1EnemyAttemptingToAttackCommand>();
        }
    }
}
