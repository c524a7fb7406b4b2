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
            for (int i = 0; i < 15 * 20; i++)
            {
                var icons = Object.FindObjectsOfType<Transform>().Where(t => t.name.Contains("Icon") && t.gameObject.activeInHierarchy).Select(t => t.name + "@" + t.position + " " + t.parent?.name);
                var cmd = Ctrl.GetComponent<Courage.UI.Game.DecorationsGenerator.Commands.AllWorldsDecorations.GenerateBossIconOnWallpapersCommand>(); if (i % 8 == 0) _out.WriteLine($"t={Time.time:0.0} {Ctrl.StateMachine.State?.GetType().Name} {string.Join(",", icons)} cam={Ctrl.View.MainCameraRect} cmd={(cmd == null ? "none" : cmd.PosXCreationCursor.ToString())}");
                Frames.Step(1f / 15f);
            }
        }
    }
}
