using System.Collections.Generic;
using Courage.Enums.Game;
using Courage.UI.Game.Characters.Enemies.BaseEnemy;
using Courage.UI.Game.Characters.Enemies.BaseEnemy.States;
using Courage.UI.Game.Characters.Enemies.BossEnemy.States;
using Courage.UI.Game.Characters.Enemies.CommonEnemy.States;
using Courage.UI.Game.Characters.Enemies.FishBossEnemy;
using Courage.UI.Game.Characters.Enemies.SmallFishEnemy;
using Courage.UI.Game.Factories;
using UnityEngine;
using Xunit;

namespace Courage.Tests.Bosses
{
    public class FishBossTests : BossTest
    {
        static List<SmallFishEnemyController> Fishes()
        {
            return new List<SmallFishEnemyController>(CharactersFactory.Instance.GoEnemiesContainer.GetComponentsInChildren<SmallFishEnemyController>());
        }

        static SmallFishEnemyController UntilLaunch()
        {
            UntilAttack();
            Until(() => Fishes().Count > 0, 8f);
            return Fishes()[0];
        }

        // Job 1: instead of striking, the Fish boss launches three small fishes from its spawn point 0.4 s apart, each
        // scaling in over 1 s and homing in on the girl; its first weak point burnt swaps skull 1 and sends it away.
        [Fact]
        public void FishBossLaunchesThreeSmallFishesAndItsFirstWeakPointBurnsSkull1()
        {
            StartWorld(EWorldType.Fish);
            var hits = new List<EnemyController>();
            Ctrl.Girl.OnRecieveDamage += (damage, enemy) => hits.Add(enemy);
            var fish = UntilLaunch();
            var boss = (FishBossEnemyController)Boss;
            Vector3 spawn = boss.View.SmallFishSpawnPos.position;
            Assert.InRange(fish.transform.position.x - spawn.x, -0.32f, 0.32f);
            Assert.InRange(fish.transform.position.y - spawn.y, -0.17f, 0.37f);
            Assert.InRange(fish.transform.localScale.x, 0f, 0.1f);
            float distance = Vector3.Distance(fish.transform.position, Ctrl.Girl.transform.position);
            Step(0.6f);
            Assert.Equal(2, Fishes().Count);
            Assert.True(boss.View.FbxAnimation.IsPlaying("LaunchFish"));
            Step(0.5f);
            Assert.Equal(3, Fishes().Count);
            Assert.Equal(1f, fish.transform.localScale.x, 3);
            Assert.True(Vector3.Distance(fish.transform.position, Ctrl.Girl.transform.position) < distance);

            Burn(boss.WeakPoints[0]);
            Assert.False(On("Model/Skull1Default"));
            Assert.True(On("Model/Skull1Animated"));
            Assert.True(On("Model/Skull2Default") && !On("Model/Skull2Animated"));
            Assert.IsType<BossEnemyGoOutAndRelaxState>(boss.StateMachine.State);
            Assert.DoesNotContain(boss, hits);
            Assert.Empty(Errors);
        }

        // A boss sent away right after its first fish launches no more of that strike's fishes.
        [Fact]
        public void ABossSentAwayMidLaunchSendsNoMoreFishes()
        {
            StartWorld(EWorldType.Fish);
            UntilLaunch();
            Boss.ApplyGoOutAndRelaxStateState(Ctrl.Girl);
            Step(1f);
            Assert.Single(Fishes());
            Assert.Empty(Errors);
        }

        // With the light off the girl jumps over a small fish and it flies away unhurt-for-her; with the light on it strikes
        // her. Either way it goes back to the pool 15 s after its launch, and the next launch reuses it.
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ASmallFishIsJumpedOverWithTheLightOffStrikesWithItOnAndLeavesAfter15s(bool light)
        {
            StartWorld(EWorldType.Fish);
            var hits = new List<EnemyController>();
            Ctrl.Girl.OnRecieveDamage += (damage, enemy) => hits.Add(enemy);
            var fish = UntilLaunch();
            float launched = Time.time;
            Until(() =>
            {
                if (light)
                    AimAway();
                return fish.StateMachine.State is CommonEnemyRunOutState;
            }, 8f);
            Assert.Equal(light, hits.Contains(fish));
            Assert.Equal(!light, Ctrl.Girl.View.FbxAnimation.IsPlaying("JumpFly"));

            Until(() => !fish.gameObject.activeSelf, 16f);
            Assert.InRange(Time.time - launched, 14.9f, 15.2f);
            Until(() => Fishes().Contains(fish), 8f);
            Assert.InRange(fish.transform.localScale.x, 0f, 0.1f);
            Assert.Empty(Errors);
        }

        // Under the light a small fish turns white and dissolves with the burning sound, and leaves at once, not at 15 s.
        [Fact]
        public void ASmallFishUnderTheLightBurnsAndLeavesAtOnce()
        {
            StartWorld(EWorldType.Fish);
            var fish = UntilLaunch();
            float launched = Time.time;
            Until(() => { Aim(fish.transform.position); return fish.StateMachine.State is EnemyDeadState; }, 3f);
            Input.SimulateRelease();
            Step(0.6f);
            Assert.True(Sound.BurningEnemies.isPlaying);
            Assert.True(fish.gameObject.activeSelf);
            Assert.True(fish.View.WhiteColorController.Amount > 0.5f);
            Until(() => !fish.gameObject.activeSelf, 1f);
            Assert.True(Time.time - launched < 4f);
            Assert.Equal(0f, fish.View.WhiteColorController.Amount);
            Assert.Empty(Errors);
        }
    }
}
