/*
 * Extends the common attempt-to-attack command so the crawling enemy's attempt ends early when the
 * girl jumps over it. It subscribes to the controller's jumped-over event on start and
 * unsubscribes on release.
 */
using Courage.UI.Game.Characters.Enemies.CommonEnemy.Commands;
using Courage.UI.Game.Characters.Girl;
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.Characters.Enemies.Crawling1Enemy.Commands
{
    public class Crawling1EnemyAttemptingToAttackCommand : CommonEnemyAttemptingToAttackCommand
    {
        public Crawling1EnemyAttemptingToAttackCommand()
        {
        }

        public new Crawling1EnemyController Controller
        {
            get
            {
                return (Crawling1EnemyController)base.Controller;
            }
        }

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);

            Controller.OnJumpedOverByGirlEvent += OnJumpedOverByGirlEHandler;
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            // Removal pairs with the subscription in OnStart, so a released command no longer
            // reacts to later jumps.
            Controller.OnJumpedOverByGirlEvent -= OnJumpedOverByGirlEHandler;
        }

        private void OnJumpedOverByGirlEHandler()
        {
            // Ends the attempt with false as soon as the girl jumps over the enemy.
            Terminate(false);
        }
    }
}
