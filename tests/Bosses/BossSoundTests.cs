using System;
using System.Collections.Generic;
using Courage.Enums.Game;
using Courage.UI.Game.Characters.Enemies.BossEnemy.States;
using Courage.UI.Game.States;
using UnityEngine;
using Xunit;

namespace Courage.Tests.Bosses
{
    public class BossSoundTests : BossTest
    {
        // Job 5 (with the voices of jobs 2-3): the fight plays the appearing noise as the boss comes and 5 s in, and from
        // the first attack its world's boss music only; Puppet laughs 9 s in then every 18-26 s, Hospital roars every
        // 10-20 s, Fish does neither. When the girl dies the boss is happy (idle, no more strikes) and the music fades.
        [Theory]
        [InlineData(EWorldType.Fish)]
        [InlineData(EWorldType.Puppet)]
        [InlineData(EWorldType.Hospital)]
        public void BossFightSoundsAndTheBossIsHappyWhenTheGirlDies(EWorldType world)
        {
            StartWorld(world);
            Until(() => Ctrl.StateMachine.State is GamePlayVsBossState, 5f);
            float fight = Time.time, came = 0f;
            var heard = Listen(() =>
            {
                if (came == 0f && Boss != null)
                    came = Time.time;
                return Time.time > fight + 40f;
            }, 45f, Sound.BossAppearingNoise, Sound.PuppetLaugh, Sound.BossMonsterRoar);
            Assert.Equal(2, heard[0].Count);
            Assert.InRange(heard[0][0] - came, 0f, 0.06f);
            Assert.InRange(heard[0][1] - fight - 5f, 0f, 0.06f);
            Assert.IsType<BossEnemyAttackState>(Boss.StateMachine.State);
            AudioSource music = Sound.GetBossAudioSource(world);
            foreach (EWorldType other in Enum.GetValues(typeof(EWorldType)))
                Assert.Equal(other == world, Sound.GetBossAudioSource(other).isPlaying);

            if (world == EWorldType.Puppet)
            {
                Assert.Equal(2, heard[1].Count);
                Assert.Equal(fight + 9f, heard[1][0], 1);
                Assert.InRange(heard[1][1] - heard[1][0], 18f, 26f);
            }
            else
                Assert.Empty(heard[1]);
            if (world == EWorldType.Hospital)
            {
                Assert.InRange(heard[2].Count, 2, 3);
                for (int i = 0; i < heard[2].Count; i++)
                    Assert.InRange(heard[2][i] - (i == 0 ? fight : heard[2][i - 1]), 9.95f, 20.05f);
            }
            else
                Assert.Empty(heard[2]);

            var states = new List<Type>();
            Boss.StateMachine.Changed += machine => states.Add(machine.State.GetType());
            GirlModel.Health = 1f;
            Until(() => { AimAway(); return Ctrl.Girl.IsDead; }, 15f);
            Input.SimulateRelease();
            Assert.Equal(new[] { typeof(BossEnemyHappyWhenGirlDiedState) }, states);
            Step(1.2f);
            Until(() =>
            {
                Assert.False(Boss.View.FbxAnimation.IsPlaying("Attack") || Boss.View.FbxAnimation.IsPlaying("LaunchFish"));
                return Time.time > fight + 60f;
            }, 25f);
            Assert.True(Boss.View.FbxAnimation.IsPlaying("Idle"));
            Assert.False(music.isPlaying);
            Assert.Empty(Errors);
        }
    }
}
