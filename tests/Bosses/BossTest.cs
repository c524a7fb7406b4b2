using System;
using System.Collections.Generic;
using Courage.Domain.Game;
using Courage.Enums.Game;
using Courage.UI.Game;
using Courage.UI.Game.Characters.Enemies.BossEnemy;
using Courage.UI.Game.Characters.Enemies.BossEnemy.States;
using Courage.UI.Game.Characters.Enemies.WeakPoint;
using SyroLio.UI;
using UnityEngine;
using Xunit;

namespace Courage.Tests.Bosses
{
    // Starts a world the way GameOverState's reload does (no story, the carried girl model) and plays it with the light.
    public abstract class BossTest : Courage.Tests.Game.GameTest
    {
        protected const float kStep = 0.05f;
        protected GirlModel GirlModel;

        protected void StartWorld(EWorldType world, float health = 1000f)
        {
            Boot(false, 3f);
            var settings = Model.StaticConfigs.GameSettingsStaticConfig;
            settings.BossSubsequentSpawningDelayRandFrom = settings.BossSubsequentSpawningDelayRandTo = 3f;
            GirlModel = new GirlModel { Health = health };
            UIManager.Load(typeof(GameSceneController), new object[] { new GameSceneController.ParamsClass(world, false, GirlModel) });
            Step(0.5f);
        }

        protected static BossEnemyController Boss { get { return Ctrl.BossEnemy; } }

        protected static void Step(float seconds) { Frames.Advance(seconds, kStep); }

        // Steps until done, failing after max seconds; each looks at the frame just run.
        protected static void Until(Func<bool> done, float max = 40f)
        {
            Assert.True(RunUntil(done, max, kStep), "not within " + max + " s");
        }

        protected static void UntilAttack() { Until(() => Boss != null && Boss.StateMachine.State is BossEnemyAttackState); }

        // The light on an empty spot above the girl: no dodge, no jump.
        protected static void AimAway() { Aim(Ctrl.Girl.transform.position + new Vector3(-0.5f, 1.2f, 0f)); }

        protected static void Burn(WeakPointController weakPoint)
        {
            Until(() => { Aim(weakPoint.transform.position); return weakPoint.IsDead; }, 20f);
            Input.SimulateRelease();
        }

        // Start times of the sources' plays (a restart included) while stepping until done.
        protected static List<float>[] Listen(Func<bool> done, float max, params AudioSource[] sources)
        {
            var starts = new List<float>[sources.Length];
            var last = new float[sources.Length];
            for (int i = 0; i < sources.Length; i++)
                starts[i] = new List<float>();
            Until(() =>
            {
                for (int i = 0; i < sources.Length; i++)
                {
                    float time = sources[i].isPlaying ? sources[i].time : float.MaxValue;
                    if (time < last[i])
                        starts[i].Add(Time.time);
                    last[i] = time;
                }
                return done();
            }, max);
            return starts;
        }

        // The stand-in's touch outlives the engine reset: lift it and let a frame age it.
        public override void Dispose()
        {
            base.Dispose();
            Input.SimulateRelease();
            Frames.Step(kStep);
            Frames.Reset();
        }

        protected static bool On(string path) { return Boss.transform.Find(path).gameObject.activeSelf; }
    }
}
