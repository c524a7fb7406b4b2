/*
 * Controls the flying enemy. It supplies a move command that carries both the girl as target and
 * the walking vector. When the enemy is taken from the pool, it resets the white and dissolve
 * amounts to 0, undoing what the death animation left behind.
 */
using Courage.UI.Game.Characters.Enemies.CommonEnemy;
using Courage.UI.Game.Characters.Enemies.Flying1Enemy.Commands;
using Courage.UI.Game.Characters.Girl;
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.Characters.Enemies.Flying1Enemy
{
    public class Flying1EnemyController : CommonEnemyController
    {
        public Flying1EnemyController()
        {
        }

        public new Flying1EnemyView View
        {
            get
            {
                return (Flying1EnemyView)base.View;
            }
        }

        public override StateCommand ExecuteEnemyMoveToTargetCommand(Vector3 walkingVector, GirlController target)
        {
            // Unlike the crawler, the target is kept, because the flying move steers toward the
            // girl.
            return StateMachine.Execute<Flying1EnemyMoveToTargetCommand>(new Flying1EnemyMoveToTargetCommand.ParamsClass(target, walkingVector));
        }

        public override void OnCreateFromPool()
        {
            base.OnCreateFromPool();

            View.WhiteColorController.Amount = 0;
            View.WhiteColorController.DissolveAmount = 0;
        }
    }
}
