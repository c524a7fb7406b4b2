using System.Collections.Generic;
using Courage.Enums.Game;
using Courage.UI.Game.Characters.Enemies.BaseEnemy;
using Courage.UI.Game.Characters.Enemies.BossEnemy;
using UnityEngine;
using Xunit;

namespace Courage.Tests.Bosses
{
    public class PuppetHospitalBossTests : BossTest
    {
        // With the light on (no dodge), waits for the boss's strike and returns the seconds from its "Attack" clip (which
        // starts a frame after the strike) to the girl's loss of one heart.
        float Strike(BossEnemyController boss)
        {
            var hits = new List<EnemyController>();
            Ctrl.Girl.OnRecieveDamage += (damage, enemy) => hits.Add(enemy);
            Until(() => { AimAway(); return boss.View.FbxAnimation.IsPlaying("Attack"); }, 6f);
            float struck = Time.time, health = GirlModel.Health;
            Until(() => { AimAway(); return hits.Contains(boss); }, 1f);
            Assert.Equal(health - 1f, GirlModel.Health);
            Input.SimulateRelease();
            return Time.time - struck;
        }

        // Job 2: the Puppet boss strikes ("Attack", its sound and the hit 0.3 s in); its first weak point burnt sets the
        // first string on fire: it dissolves over 4.4 s and its flames go out after 10 s.
        [Fact]
        public void PuppetBossStrikesAndAStringBurnsAsItsWeakPointDies()
        {
            StartWorld(EWorldType.Puppet);
            UntilAttack();
            var boss = Boss;
            Assert.Equal(0.3f - kStep, Strike(boss), 3);
            Assert.True(Sound.PuppetAttack.isPlaying);

            Burn(boss.WeakPoints[0]);
            Material burning = boss.transform.Find("Strings/String1").GetComponent<Renderer>().sharedMaterial;
            Assert.True(On("Strings/String1/Fire"));
            Assert.False(On("Strings/String2/Fire") || On("Strings/String3/Fire"));
            Step(4.5f);
            Assert.Equal(1f, burning.GetFloat("_Level"));
            Assert.True(On("Strings/String1/Fire"));
            Step(5.6f);
            Assert.False(On("Strings/String1/Fire"));
            Assert.Empty(Errors);
        }

        // Job 3: the Hospital boss strikes (the hit 0.35 s in); its first weak point burnt opens blood line 1 and pack 1.
        [Fact]
        public void HospitalBossStrikesAndBleedsAsItsWeakPointDies()
        {
            StartWorld(EWorldType.Hospital);
            UntilAttack();
            var boss = Boss;
            Assert.Equal(0.35f - kStep, Strike(boss), 3);

            Burn(boss.WeakPoints[0]);
            Assert.True(On("Model/BloodLine1Animated") && On("Model/BloodPack1Animated"));
            Assert.False(On("Model/BloodLine1Default") || On("Model/BloodPack1Default"));
            Assert.True(On("Model/BloodLine2Default") && !On("Model/BloodLine2Animated"));
            Assert.Empty(Errors);
        }

        // Each boss marks the weak point that died on its own part, by index: Fish 3 -> skull 3, Puppet 2 -> string 3
        // (crossed), Hospital 3 -> nothing, Hospital 4 -> blood line 3; nothing else changes.
        [Theory]
        [InlineData(EWorldType.Fish, 2, "Model/Skull3Animated", "Model/Skull3Default")]
        [InlineData(EWorldType.Puppet, 1, "Strings/String3/Fire", null)]
        [InlineData(EWorldType.Hospital, 2, null, null)]
        [InlineData(EWorldType.Hospital, 3, "Model/BloodLine3Animated", "Model/BloodLine3Default")]
        public void EachWeakPointMarksItsOwnPartOfTheBoss(EWorldType world, int weakPoint, string shown, string hidden)
        {
            StartWorld(world);
            UntilAttack();
            var before = Parts();
            Burn(Boss.WeakPoints[weakPoint]);
            var changed = new List<string>();
            foreach (var part in Parts())
                if (before[part.Key] != part.Value)
                    changed.Add(part.Key);
            changed.Sort();
            var expected = new List<string>(new[] { shown, hidden });
            expected.RemoveAll(p => p == null);
            expected.Sort();
            Assert.Equal(expected, changed);
            Assert.Empty(Errors);
        }

        static Dictionary<string, bool> Parts()
        {
            var parts = new Dictionary<string, bool>();
            foreach (string container in new[] { "Model", "Strings" })
                if (Boss.transform.Find(container) != null)
                    foreach (Transform t in Boss.transform.Find(container).GetComponentsInChildren<Transform>(true))
                        parts[Path(t)] = t.gameObject.activeSelf;
            return parts;
        }

        static string Path(Transform t) { return t.parent == Boss.transform ? t.name : Path(t.parent) + "/" + t.name; }
    }
}
