/*
 * Common enemy controller: maps attack and run-out to their state types, runs attack attempts as
 * commands, and exposes the knifepoint trigger that those attempts listen to.
 */
using Courage.Domain.Game;
using Courage.UI.Game.Characters.Enemies.BaseEnemy;
using Courage.UI.Game.Characters.Enemies.CommonEnemy.Commands;
using Courage.UI.Game.Characters.Enemies.CommonEnemy.States;
using Courage.UI.Game.Characters.Girl;
using SyroLio.Core;
using SyroLio.UI.Behaviours;
using UnityEngine;

namespace Courage.UI.Game.Characters.Enemies.CommonEnemy
{
    public class CommonEnemyController : EnemyController
    {
        #region Fields

        /// <summary>
        /// The trigger whose stay events CommonEnemyAttemptingToAttackCommand subscribes to.
        /// </summary>
        public Trigger2DProxy KnifepointTrigger2DProxy;

        #endregion

        #region Properties

        public new CommonEnemyView View => (CommonEnemyView) base.View;

        #endregion

        #region Class Methods

        public override StateCommand ApplyAttackState(object commandParams = null)
        {
            return StateMachine.ApplyState<CommonEnemyAttackState>(commandParams);
        }

        public virtual StateCommand ApplyEnemyRunOutState(object commandParams = null)
        {
            return StateMachine.ApplyState<CommonEnemyRunOutState>(commandParams);
        }

        /// <summary>
        /// Returns null in this class; because the method is virtual, subclasses can supply a
        /// movement command.
        /// </summary>
        public virtual StateCommand ExecuteEnemyMoveToTargetCommand(Vector3 walkingVector, GirlController target)
        {
            return null;
        }

        public virtual StateCommand ExecuteEnemyAttemptingToAttackCommand()
        {
            // The command's Result is true only if it hit the girl.
            return StateMachine.Execute<CommonEnemyAttemptingToAttackCommand>();
        }

        #endregion
    }
}
