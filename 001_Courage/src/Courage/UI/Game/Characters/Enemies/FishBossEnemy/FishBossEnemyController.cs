/*
 * Controls the fish boss. Its attack runs FishBossAttackGirlCommand, which reads
 * MovingVectorForSmallFishes as the direction for every spawned fish. While following the girl it
 * keeps a fixed x distance of 0.837. On ManualAwake it subscribes to each weak point's death, and
 * each death swaps one set of default skull objects for its animated skull.
 */
using UnityEngine;
using Courage.UI.Game.Characters.Enemies.BossEnemy;
using Courage.UI.Game.Characters.Enemies.FishBossEnemy.Commands;
using Courage.UI.Game.Characters.Enemies.WeakPoint;
using Courage.UI.Game.Characters.Enemies.BossEnemy.Commands;
using Courage.UI.Game.Characters.Girl;
using SyroLio.Core;

namespace Courage.UI.Game.Characters.Enemies.FishBossEnemy
{
    public class FishBossEnemyController : BossEnemyController
    {
        /// <summary>
        /// Read by FishBossAttackGirlCommand as the walking vector for every small fish it spawns.
        /// </summary>
        public Vector3 MovingVectorForSmallFishes;

        public FishBossEnemyController()
        {
        }

        public new FishBossEnemyView View
        {
            get
            {
                return (FishBossEnemyView)base.View;
            }
        }

        public override float XDistanceToHoldFromGirlWhileFollowing
        {
            get
            {
                return 0.837f;
            }
        }

        public override void ManualAwake()
        {
            base.ManualAwake();

            // Each call adds one handler per weak point.
            foreach (WeakPointController weakPoint in WeakPoints)
            {
                weakPoint.OnDie += OnWeakPointDie_Handler;
            }
        }

        public override BossAttackGirlCommand ExecuteAttackGirlCommand(GirlController girl)
        {
            return StateMachine.Execute<FishBossAttackGirlCommand>(new BossAttackGirlCommand.ParamsClass(girl));
        }

        private void OnWeakPointDie_Handler(WeakPointController obj)
        {
            // The dying weak point is matched by reference to its position in WeakPoints. Index 0,
            // 1 and 2 map to skull sets 1, 2 and 3, and a weak point at any other position changes
            // no skull.
            if (obj == WeakPoints[0])
            {
                View.Skull1GOsDefault.ForEach(go => go.SetActive(false));
                View.Skull1GOAnimated.SetActive(true);
            }
            else if (obj == WeakPoints[1])
            {
                View.Skull2GOsDefault.ForEach(go => go.SetActive(false));
                View.Skull2GOAnimated.SetActive(true);
            }
            else if (obj == WeakPoints[2])
            {
                View.Skull3GOsDefault.ForEach(go => go.SetActive(false));
                View.Skull3GOAnimated.SetActive(true);
            }
        }
    }
}
