/*
 * Gives the puppet boss its attack command and follow distance, and burns one string each time a
 * weak point dies. ManualAwake subscribes the handler to every weak point's OnDie after the base
 * awake.
 */
using Courage.UI.Game.Characters.Enemies.BossEnemy;
using Courage.UI.Game.Characters.Enemies.BossEnemy.Commands;
using Courage.UI.Game.Characters.Enemies.PuppetBossEnemy.Commands;
using Courage.UI.Game.Characters.Enemies.WeakPoint;
using Courage.UI.Game.Characters.Girl;
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.Characters.Enemies.PuppetBossEnemy
{
    public class PuppetBossEnemyController : BossEnemyController
    {
        public new PuppetBossEnemyView View
        {
            get { return (PuppetBossEnemyView) base.View; }
        }

        public override float XDistanceToHoldFromGirlWhileFollowing
        {
            get
            {
                return 1.05f;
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
        /// Runs PuppetBossAttackGirlCommand with the girl as its parameter.
        /// </summary>
        public override BossAttackGirlCommand ExecuteAttackGirlCommand(GirlController girl)
        {
            return StateMachine.Execute<PuppetBossAttackGirlCommand>(new BossAttackGirlCommand.ParamsClass(girl));
        }

        /// <summary>
        /// Matches by reference, and the order crosses over. Slot 0 burns string 0, slot 1 burns
        /// string 2, and slot 2 burns string 1. Weak points in any other slot do nothing.
        /// </summary>
        private void OnWeakPointDie_Handler(WeakPointController obj)
        {
            if (obj == WeakPoints[0])
            {
                View.DissolvingStrings[0].StartFireAnimation();
            }
            else if (obj == WeakPoints[1])
            {
                View.DissolvingStrings[2].StartFireAnimation();
            }
            else if (obj == WeakPoints[2])
            {
                View.DissolvingStrings[1].StartFireAnimation();
            }
        }
    }
}
