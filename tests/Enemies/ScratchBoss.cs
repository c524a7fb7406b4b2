using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Courage.Tests.Enemies
{
    public class ScratchBoss : EnemiesTest
    {
        readonly ITestOutputHelper _out;
        public ScratchBoss(ITestOutputHelper o) { _out = o; }

        [Fact]
        public void Scratch()
        {
            Play(false, 3f);
            Run(1f);
            _out.WriteLine($"t={Time.time} scale={Time.timeScale} state={Ctrl.StateMachine.State}");
            foreach (var e in Errors) _out.WriteLine(e);
        }
    }
}
