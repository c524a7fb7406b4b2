using System;
using System.Linq;
using Courage.UI.Game.Characters.Enemies.BaseEnemy;
using Courage.UI.Game.Characters.Enemies.BossEnemy;
using Courage.UI.Game.Characters.Enemies.BossEnemy.States;
using Courage.UI.Game.Characters.Enemies.Flying1Enemy;
using Courage.UI.Game.Factories;
using UnityEngine;
using Xunit;

namespace Courage.Tests.Enemies
{
    // Plays into the first world (Granny) and drives the flashlight by touches, as a player does.
    public abstract class EnemiesTest : Courage.Tests.Game.GameTest
    {
        // The stand-in's simulated finger outlives Frames.Reset: lift it so the next test starts with none.
        public override void Dispose()
        {
            Input.SimulateRelease();
            base.Dispose();
        }

        protected static T[] Live<T>() where T : EnemyController
        {
            return CharactersFactory.Instance.GoEnemiesContainer.GetComponentsInChildren<T>().ToArray();
        }

        protected static BossEnemyController Boss { get { return Live<BossEnemyController>().FirstOrDefault(); } }

        // In 1/15 s frames.
        protected static bool RunUntil(Func<bool> done, float seconds, Action eachFrame = null)
        {
            return RunUntil(done, seconds, 1f / 15f, eachFrame);
        }

        // The boss 3 s into the run, once it has come close, attacks and shows its weak points.
        protected BossEnemyController ReachBossAttack()
        {
            Play(false, 3f);
            Assert.True(Defend(() => Boss != null && Boss.StateMachine.State is BossEnemyAttackState
                && Boss.WeakPoints.All(w => w.IsInteractable), 40f));
            return Boss;
        }

        // Plays on: burns flyers nearing the girl, else the boss's shown weak points, and lets go while the boss charges a strike.
        protected static bool Defend(Func<bool> done, float seconds)
        {
            BossEnemyController watched = null;
            bool charging = false;
            Action<BossEnemyController> charge = b => charging = true, strike = b => charging = false;
            bool held = RunUntil(done, seconds, () =>
            {
                BossEnemyController boss = Boss;
                if (boss != null && boss != watched)
                {
                    boss.OnAttackCharging_Event += charge;
                    boss.OnAttackInitiated_Event += strike;
                    watched = boss;
                }
                Vector3 girl = Ctrl.Girl.transform.position;
                var flyer = Live<Flying1EnemyController>().FirstOrDefault(f => f.Model.Health > 0 && Vector3.Distance(f.transform.position, girl) < 0.7f);
                var point = boss?.WeakPoints.FirstOrDefault(w => !w.IsDead && w.IsInteractable);
                if (charging || (flyer == null && point == null))
                    Input.SimulateRelease();
                else
                    Aim(flyer != null ? flyer.transform.Find("WeakPoint").position : point.transform.position);
            });
            Input.SimulateRelease();
            if (watched != null)
            {
                watched.OnAttackCharging_Event -= charge;
                watched.OnAttackInitiated_Event -= strike;
            }
            return held;
        }

        // The girl's health just before and just after the boss's next strike lands on her.
        protected static (float before, float after) NextStrike(BossEnemyController boss, Func<Func<bool>, bool> run)
        {
            float before = -1f, after = -1f;
            Action<BossEnemyController> strike = b => before = Ctrl.Girl.Model.Health;
            Action<float, EnemyController> hit = (d, e) => { if (e == boss && before >= 0f && after < 0f) after = Ctrl.Girl.Model.Health; };
            boss.OnAttackInitiated_Event += strike;
            Ctrl.Girl.OnRecieveDamage += hit;
            Assert.True(run(() => after >= 0f));
            boss.OnAttackInitiated_Event -= strike;
            Ctrl.Girl.OnRecieveDamage -= hit;
            return (before, after);
        }
    }
}
