using Courage.Domain.Game;
using Courage.Enums.Game;
using Courage.Enums.Game.Characters;
using Courage.UI.Game.Characters.Enemies.BossEnemy;
using Courage.UI.Game.Characters.Enemies.FishBossEnemy;
using Courage.UI.Game.Factories;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Courage.Tests.Bosses
{
    public class ScratchTests : EngineTest
    {
        private readonly ITestOutputHelper _out;
        public ScratchTests(ITestOutputHelper o) { _out = o; }

        [Theory]
        [InlineData(EWorldType.Fish, EEnemyType.FishBoss)]
        [InlineData(EWorldType.Puppet, EEnemyType.PuppetBoss)]
        [InlineData(EWorldType.Hospital, EEnemyType.HospitalBoss)]
        public void Loads(EWorldType w, EEnemyType t)
        {
            SyroLio.Core.Singleton<CharactersFactory>.Initialize().CreateResourcesCacheForWorldType(w);
            var boss = (BossEnemyController)CharactersFactory.Instance.CreateBoss(t);
            boss.Init(new EnemyModel(t, "x", 60, 0f, 1, 2.5f, 4.5f));
            Run(1);
            var fish = CharactersFactory.Instance.CreateEnemy(EEnemyType.SmallFish);
            Run(1);
            foreach (var l in Logs) _out.WriteLine(l);
            _out.WriteLine(boss.WeakPoints.Count + " " + boss.RectArea.WorldRect);
            Assert.Empty(Errors);
        }
    }
}
