/*
 * Gives the granny boss its own attack command and follow distance, and swaps eye artwork as its
 * weak points die. ManualAwake subscribes one handler to every weak point's OnDie. The handler
 * finds which slot of WeakPoints died and, on the view, hides that eye's default object and shows
 * its animated one.
 */
using Courage.UI.Game.Characters.Enemies.BossEnemy;
using Courage.UI.Game.Characters.Enemies.BossEnemy.Commands;
using Courage.UI.Game.Characters.Enemies.GrannyBossEnemy.Commands;
using Courage.UI.Game.Characters.Enemies.WeakPoint;
using Courage.UI.Game.Characters.Girl;
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.Characters.Enemies.GrannyBossEnemy
{
    public class GrannyBossEnemyController : BossEnemyController
    {
        public new GrannyBossEnemyView View
        {
            get { return (GrannyBossEnemyView) base.View; }
        }
        /// <summary>
        /// Granny holds 1.1, against 1.05 for the puppet boss and -0.23 for the hospital boss.
        /// </summary>
        public override float XDistanceToHoldFromGirlWhileFollowing
        {
            get
            {
                return 1.1f;
            }
        }

        public override void ManualAwake()
        {
            // The base awake runs first, and the loop below needs WeakPoints to be set by then.
            base.ManualAwake();

            foreach (var weakPointController in WeakPoints)
            {
                weakPointController.OnDie += OnWeakPointDie_Handler;
            }
        }

        /// <summary>
        /// Runs the granny variant of the attack command with the girl wrapped in the base
        /// ParamsClass, and returns it as BossAttackGirlCommand.
        /// </summary>
        public override BossAttackGirlCommand ExecuteAttackGirlCommand(GirlController girl)
        {
            return StateMachine.Execute<GrannyBossAttackGirlCommand>(new BossAttackGirlCommand.ParamsClass(girl));
        }

        /// <summary>
        /// Compares the dying weak point by reference against slots 0 to 5 in order, and a weak
        /// point in any other slot is ignored. Slot order does not follow eye numbers: slot 2
        /// drives Eye6, and slots 3, 4 and 5 drive Eye3, Eye4 and Eye5.
        /// </summary>
        private void OnWeakPointDie_Handler(WeakPointController obj)
        {
            if (obj == WeakPoints[0])
            {
                View.Eye1Default.SetActive(false);
                View.Eye1Animated.SetActive(true);
            }
            else if (obj == WeakPoints[1])
            {
                View.Eye2Default.SetActive(false);
                View.Eye2Animated.SetActive(true);
            }
            else if (obj == WeakPoints[2])
            {
                View.Eye6Default.SetActive(false);
                View.Eye6Animated.SetActive(true);
            }
            else if (obj == WeakPoints[3])
            {
                View.Eye3Default.SetActive(false);
                View.Eye3Animated.SetActive(true);
            }
            else if (obj == WeakPoints[4])
            {
                View.Eye4Default.SetActive(false);
                View.Eye4Animated.SetActive(true);
            }
            else if (obj == WeakPoints[5])
            {
                View.Eye5Default.SetActive(false);
                View.Eye5Animated.SetActive(true);
            }
        }
    }
}
