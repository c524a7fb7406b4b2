/*
 * Gives the hospital boss its attack command and follow distance, and changes blood artwork as
 * weak points die. ManualAwake subscribes the handler to each weak point's OnDie. The handler
 * picks the dead weak point by its slot in WeakPoints and, on the view, hides default blood lines
 * and packs and shows the animated ones.
 */
using Courage.UI.Game.Characters.Enemies.BossEnemy;
using Courage.UI.Game.Characters.Enemies.BossEnemy.Commands;
using Courage.UI.Game.Characters.Enemies.HospitalBossEnemy.Commands;
using Courage.UI.Game.Characters.Enemies.WeakPoint;
using Courage.UI.Game.Characters.Girl;
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.Characters.Enemies.HospitalBossEnemy
{
    public class HospitalBossEnemyController : BossEnemyController
    {
        public new HospitalBossEnemyView View
        {
            get { return (HospitalBossEnemyView) base.View; }
        }

        /// <summary>
        /// This value is negative, where the granny and puppet bosses return positive ones.
        /// </summary>
        public override float XDistanceToHoldFromGirlWhileFollowing
        {
            get
            {
                return -0.23f;
            }
        }

        public override void ManualAwake()
        {
            base.ManualAwake();
            
            foreach (var weakPointController in WeakPoints)
            {
                weakPointController.OnDie += OnWeakPointDie_Handler;
            }
        }

        /// <summary>
        /// Matches by reference. Slots 0 and 1 each swap a blood line and a blood pack, and slot 3
        /// swaps only the third blood line. A weak point in any other slot changes nothing.
        /// </summary>
        private void OnWeakPointDie_Handler(WeakPointController obj)
        {
            if (obj == WeakPoints[0])
            {
                View.BloodLine1Default.SetActive(false);
                View.BloodLine1Animated.SetActive(true);
                View.BloodPack1Default.SetActive(false);
                View.BloodPack1Animated.SetActive(true);
            }
            else if (obj == WeakPoints[1])
            {
                View.BloodLine2Default.SetActive(false);
                View.BloodLine2Animated.SetActive(true);
                View.BloodPack2Default.SetActive(false);
                View.BloodPack2Animated.SetActive(true);
            }
            else if (obj == WeakPoints[3])
            {
                View.BloodLine3Default.SetActive(false);
                View.BloodLine3Animated.SetActive(true);
            }
        }

        /// <summary>
        /// Same pattern as the other bosses: runs HospitalBossAttackGirlCommand with the girl as
        /// its parameter.
        /// </summary>
        public override BossAttackGirlCommand ExecuteAttackGirlCommand(GirlController girl)
        {
            return StateMachine.Execute<HospitalBossAttackGirlCommand>(new BossAttackGirlCommand.ParamsClass(girl));
        }
    }
}
