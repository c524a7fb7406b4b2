/*
 * Turns the boss attack into a volley of small fish enemies. CreateAndSendDamage schedules three
 * delayed spawns. Each spawn gets a small fish from the shared factory and places it at the view's
 * spawn point plus an offset. It then initializes the fish from the static config and puts it in
 * its attack state against the girl, moving along the controller's MovingVectorForSmallFishes.
 * Finally it arms the fish's self-destruction and plays its spawn animation.
 */
using Courage.UI.Game.Characters.Enemies.BossEnemy.Commands;
using Courage.UI.Game.Characters.Enemies.FishBossEnemy;
using Courage.UI.Game.Characters.Enemies.SmallFishEnemy;
using Courage.UI.Game.Characters.Enemies.CommonEnemy.States;
using DG.Tweening;
using UnityEngine;
using SyroLio.Core;
using Courage.UI.Game.Factories;
using Courage.Enums.Game.Characters;

namespace Courage.UI.Game.Characters.Enemies.BossEnemy.Commands
{
    public class FishBossAttackGirlCommand : BossAttackGirlCommand
    {
        public FishBossAttackGirlCommand()
        {
        }

        /// <summary>
        /// Hides the base property with a cast, so the command must run on a
        /// FishBossEnemyController or this getter throws InvalidCastException.
        /// </summary>
        public new FishBossEnemyController Controller
        {
            get
            {
                return (FishBossEnemyController)base.Controller;
            }
        }

        public new FishBossEnemyView View
        {
            get
            {
                return Controller.View;
            }
        }

        protected override void CreateAndSendDamage()
        {
            // Fish spawn 0.4 s apart, at 0, 0.4 and 0.8 s, each with a random offset of up to 0.3
            // on x and between -0.15 and 0.35 on y; none spawns once the command has ended.
            for (int i = 0; i < 3; i++)
            {
                // The false argument makes the delay follow Time.timeScale, so slowing or pausing
                // time also delays the spawns.
                DOVirtual.DelayedCall(0.4f * i, () =>
                {
                    if (IsRunning)
                        CreateSmallFish(new Vector3(Random.Range(-0.3f, 0.3f), Random.Range(-0.15f, 0.35f)));
                }, false);
            }
        }

        private void CreateSmallFish(Vector3 positionOffset)
        {
            // The cast assumes the factory returns a SmallFishEnemyController for
            // EEnemyType.SmallFish.
            SmallFishEnemyController smallFishEnemyController = (SmallFishEnemyController)CharactersFactory.Instance.CreateEnemy(EEnemyType.SmallFish);
            smallFishEnemyController.transform.position = View.SmallFishSpawnPos.position + positionOffset;
            smallFishEnemyController.Init(AppModel.Instance.StaticConfigs.CharactersStaticConfig.GetInitialEnemyModel(EEnemyType.SmallFish));
            // All three fish share the same target and the same walking vector; only their start
            // positions differ.
            smallFishEnemyController.ApplyAttackState(new CommonEnemyAttackState.ParamsClass(Params.Girl, Controller.MovingVectorForSmallFishes));
            smallFishEnemyController.SelfDestroyAfterDelay();
            smallFishEnemyController.View.PlaySpawnAnimation();
        }
    }
}
