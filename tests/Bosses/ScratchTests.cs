using System.Diagnostics;
using Courage.Enums.Game;
using Courage.UI.Game;
using Courage.UI.Game.Characters.Enemies.BossEnemy.States;
using SyroLio.UI;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Courage.Tests.Bosses
{
    public class ScratchTests : Courage.Tests.Game.GameTest
    {
        private readonly ITestOutputHelper _out;
        public ScratchTests(ITestOutputHelper o) { _out = o; }

        [Fact]
        public void Timing()
        {
            var sw = Stopwatch.StartNew();
            Random.InitState(1);
            Boot();
            Model.SavableConfigs.AppSettingsSavableConfig.TutorialsOn = false;
            var s = Model.StaticConfigs.GameSettingsStaticConfig;
            s.BossFirstSpawningDelayRandFrom = s.BossFirstSpawningDelayRandTo = 3f;
            _out.WriteLine("boot " + sw.ElapsedMilliseconds);
            var gm = new Courage.Domain.Game.GirlModel(1000, 0.219f, 0.06f, 5, 12);
            UIManager.Load(typeof(GameSceneController), new object[] { new GameSceneController.ParamsClass(EWorldType.Fish, false, gm) });
            Frames.Advance(0.5f, 0.05f);
            _out.WriteLine("load " + sw.ElapsedMilliseconds);
            int n = 0;
            while (!(Ctrl.BossEnemy?.StateMachine.State is BossEnemyAttackState)) { Frames.Step(0.05f); n++; }
            _out.WriteLine("attack after " + n + " frames " + sw.ElapsedMilliseconds);
            Frames.Advance(10, 0.05f);
            _out.WriteLine("+10s " + sw.ElapsedMilliseconds);
        }
    }
}
