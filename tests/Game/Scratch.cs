using Courage.UI.Game;
using Courage.UI.Game.Characters.Enemies.WeakPoint;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Courage.Tests.Game
{
    public class Scratch : GameTest
    {
        readonly ITestOutputHelper _o;
        public Scratch(ITestOutputHelper o) { _o = o; }

        [Fact]
        public void Win()
        {
            Play(false, 6f);
            Ctrl.Girl.Model.Health = 1000f;
            var gs = Model.StaticConfigs.GameSettingsStaticConfig;
            gs.BossSubsequentSpawningDelayRandFrom = gs.BossSubsequentSpawningDelayRandTo = 6f;
            string last = "";
            for (int i = 0; i < 5000; i++)
            {
                WeakPointController wp = null;
                foreach (var w in Object.FindObjectsOfType<WeakPointController>())
                    if (w.gameObject.activeInHierarchy && !w.IsDead && w.IsInteractable) { wp = w; break; }
                if (wp != null)
                {
                    Vector3 sp = Ctrl.View.MainCamera.WorldToScreenPoint(wp.transform.position);
                    Courage.Host.Game.Touch(sp.x, sp.y);
                }
                else Courage.Host.Game.Release();
                var c = GameSceneController.Instance;
                string s = $"scene={Scene} state={c?.StateMachine?.State?.GetType().Name} boss={c?.BossEnemy?.StateMachine?.State?.GetType().Name} bossHp={(c?.BossEnemy != null ? c.BossEnemy.PercentagedHealth : -1):0.0} wp={(wp != null)} world={c?.Model?.CurrentWorldType} story={(c != null && c.View.GoStoryTextsContainer.transform.childCount > 0)}";
                if (s != last) _o.WriteLine($"t={i / 30f:0.0} {s}");
                last = s;
                if (Find("ContinueBtn") != null && Find("ContinueBtn").activeInHierarchy && i % 30 == 0) { _o.WriteLine("click continue " + Click("ContinueBtn")); }
                if (c != null && c.Model != null && c.Model.CurrentWorldType != Courage.Enums.Game.EWorldType.Granny && c.Girl != null) { _o.WriteLine($"next world {c.Model.CurrentWorldType} girl hp {c.Girl.Model.Health} life {c.Girl.Model.TimeOfLife:0.0} story unlocked {Saved.PlayerSavableConfig.Player.MapBosesStoriesToUnlockStatus[Courage.Enums.Game.EWorldType.Granny]}"); Run(3f); break; }
            }
            foreach (var e in Errors) _o.WriteLine("ERR " + e.Substring(0, System.Math.Min(600, e.Length)));
        }
    }
}
