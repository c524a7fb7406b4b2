using System.Collections.Generic;
using System.Linq;
using Courage.UI.Game.Characters.Enemies.BaseEnemy;
using Courage.UI.Game.Characters.Enemies.BaseEnemy.States;
using Courage.UI.Game.Characters.Enemies.CommonEnemy.States;
using Courage.UI.Game.Characters.Enemies.Crawling1Enemy;
using Courage.UI.Game.Characters.Enemies.Flying1Enemy;
using Courage.UI.Game.Factories;
using UnityEngine;
using Xunit;

namespace Courage.Tests.Enemies
{
    public class CommonEnemiesTests : EnemiesTest
    {
        // Job 3: flyers come first from their pool, crawlers later; a flyer's knife reaching the girl takes a heart and it flies off.
        [Fact]
        public void FlyersThenCrawlersAttackAndAKnifeTakesAHeart()
        {
            Play();
            var hits = new List<EnemyController>();
            Ctrl.Girl.OnRecieveDamage += (d, e) => hits.Add(e);
            Assert.True(RunUntil(() => Live<Flying1EnemyController>().Length > 0, 1f));
            Assert.Empty(Live<Crawling1EnemyController>());
            Flying1EnemyController flyer = Live<Flying1EnemyController>()[0];
            Assert.Equal("PoolOfFlying1Enemies", CharactersFactory.Instance.MapEnemyTypeToEnemiesPool[flyer.Model.Type].Container.name);
            Assert.IsType<CommonEnemyAttackState>(flyer.StateMachine.State);
            // Coming from her right, its climb is boosted by less than the 1.8 it reaches at her.
            Vector3 from = flyer.transform.position, girl = Ctrl.Girl.transform.position;
            Frames.Step(1f / 15f);
            Vector3 step = flyer.transform.position - from, line = girl - from;
            Assert.True(line.x < 0f);
            Assert.InRange((step.y / step.x) / (line.y / line.x), 1f, 1.8f);
            Assert.True(RunUntil(() => Live<Crawling1EnemyController>().Length > 0, 4f));

            Assert.True(RunUntil(() => hits.Count > 0, 20f));
            Assert.IsType<Flying1EnemyController>(hits[0]);
            Assert.Equal(2f, Ctrl.Girl.Model.Health);
            Assert.False(Ctrl.View.UIHearts[2].IsFull);
            Assert.True(Ctrl.View.UIHearts[1].IsFull);
            Assert.IsType<CommonEnemyRunOutState>(hits[0].StateMachine.State);
            Assert.Empty(Errors);
        }

        // Job 3: the light held on a flyer's weak point burns it (white flash, dissolve, BurningEnemies) and it goes back to its pool.
        [Fact]
        public void FlashlightOnAFlyersWeakPointBurnsItBackIntoThePool()
        {
            Play();
            Assert.True(RunUntil(() => Live<Flying1EnemyController>().Any(f => Ctrl.View.MainCameraRect.Contains(f.transform.position)), 4f));
            Flying1EnemyController flyer = Live<Flying1EnemyController>().First(f => Ctrl.View.MainCameraRect.Contains(f.transform.position));
            Transform weakPoint = flyer.transform.Find("WeakPoint");
            Assert.True(RunUntil(() => flyer.StateMachine.State is EnemyDeadState, 0.5f, () => Aim(weakPoint.position)));
            Courage.Host.Game.Release();
            Assert.True(Sound.BurningEnemies.isPlaying);
            Run(0.5f);
            Assert.True(flyer.View.WhiteColorController.Amount > 0.5f);
            Assert.True(RunUntil(() => !flyer.gameObject.activeSelf, 1.5f));
            Assert.Same(CharactersFactory.Instance.MapEnemyTypeToEnemiesPool[flyer.Model.Type].Container, flyer.transform.parent);
            Assert.Equal(0f, flyer.View.WhiteColorController.Amount);
            Assert.Equal(3f, Ctrl.Girl.Model.Health);
            Assert.Empty(Errors);
        }

        // Job 3: with the light off, a crawler's danger zone reaching the girl makes her jump it: no heart lost to it, it crawls
        // on past her. Rule: with the light on she does not jump and its knife takes a heart.
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TheGirlJumpsACrawlerWithTheLightOffAndItsKnifeHitsWithItOn(bool light)
        {
            Play();
            var hits = new List<EnemyController>();
            Ctrl.Girl.OnRecieveDamage += (d, e) => hits.Add(e);
            Assert.True(RunUntil(() => Live<Crawling1EnemyController>().Length > 0, 6f));
            Crawling1EnemyController crawler = Live<Crawling1EnemyController>()[0];
            bool jumped = false;
            Assert.True(RunUntil(() => light ? hits.Contains(crawler) : crawler.transform.position.x < Ctrl.Girl.transform.position.x - 0.3f, 15f, () =>
            {
                if (light)
                    Aim(Ctrl.Girl.transform.position + new Vector3(-0.5f, 0.9f, 0f));
                jumped |= Ctrl.Girl.View.FbxAnimation.IsPlaying("JumpFly");
            }));
            Assert.Equal(!light, jumped);
            Assert.Equal(light, hits.Contains(crawler));
            Assert.IsType(light ? typeof(CommonEnemyRunOutState) : typeof(CommonEnemyAttackState), crawler.StateMachine.State);
            Assert.Empty(Errors);
        }
    }
}
