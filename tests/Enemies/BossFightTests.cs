using System.Linq;
using AudienceNetwork;
using BlinksImageSequence;
using Courage.Enums.Game;
using Courage.UI.Ads;
using Courage.UI.Game.Characters.Enemies.BossEnemy;
using Courage.UI.Game.Characters.Enemies.BossEnemy.States;
using Courage.UI.Game.Characters.Enemies.GrannyBossEnemy;
using Courage.UI.Game.Characters.Enemies.WeakPoint;
using Courage.UI.Game.States;
using Courage.UI.Game.StoryTexts;
using SyroLio.Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Courage.Tests.Enemies
{
    public class BossFightTests : EnemiesTest
    {
        static CanvasGroup HealthBar { get { return Find("BossHealthBar").GetComponent<CanvasGroup>(); } }

        // Job 5: the Granny icon shows on a wallpaper around the boss delay; the boss comes closer, shows its weak points
        // and the health bar; it charges and strikes, and with the light off when the strike begins the girl dodges it.
        [Fact]
        public void BossComesAfterItsIconAndTheGirlDodgesItsStrikeWithTheLightOff()
        {
            Play(false, 3f);
            Sprite icon = Find("GrannyIcon(Clone)").GetComponent<SpriteRenderer>().sprite;
            Assert.True(Defend(() => Object.FindObjectsOfType<SpriteRenderer>().Any(r => r.sprite == icon && r.gameObject.activeInHierarchy), 1f));
            Assert.IsType<GamePlayVsEnemiesState>(Ctrl.StateMachine.State);
            Assert.True(Defend(() => Ctrl.StateMachine.State is GamePlayVsBossState, 3f));
            Assert.True(Defend(() => Boss != null, 10f));
            BossEnemyController boss = Boss;
            Assert.IsType<BossEnemyGettingCloserToGirlState>(boss.StateMachine.State);
            Assert.All(boss.WeakPoints, w => Assert.False(w.IsInteractable));
            Assert.True(Defend(() => boss.StateMachine.State is BossEnemyAttackState && boss.WeakPoints.All(w => w.IsInteractable), 30f));
            Assert.Equal(1f, HealthBar.alpha);
            Assert.Equal("The Hag", Find("BossName").GetComponent<Text>().text);
            Assert.True(boss.transform.position.x - Ctrl.Girl.transform.position.x < 1.6f);

            bool charged = false;
            boss.OnAttackCharging_Event += b => charged = true;
            var (before, after) = NextStrike(boss, done => Defend(done, 8f));
            Assert.True(charged);
            Assert.Equal(before, after);
            Run(0.1f);
            Assert.True(Ctrl.Girl.View.FbxAnimation.IsPlaying("JumpFly"));
            Assert.Empty(Errors);
        }

        // Job 5: the boss's charge, the warning before its strike, blinks its eyes: each blink eye shows in place of its
        // resting eye, and when the sequence has played the resting eyes are back.
        [Fact]
        public void TheBossChargeBlinksItsEyesInPlaceOfItsRestingEyes()
        {
            BossEnemyController boss = ReachBossAttack();
            var view = (GrannyBossEnemyView)boss.View;
            Renderer[] blinks = boss.GetComponentsInChildren<BlinkImageSequenceEye>().Select(e => e.GetComponent<Renderer>()).ToArray();
            Renderer[] resting = new[] { view.Eye1Default, view.Eye2Default, view.Eye3Default, view.Eye4Default, view.Eye5Default, view.Eye6Default }
                .Select(e => e.GetComponent<Renderer>()).ToArray();
            bool charged = false;
            boss.OnAttackCharging_Event += b => charged = true;
            Assert.True(Defend(() => charged, 8f));
            Run(0.1f);
            Assert.Equal(6, blinks.Count(r => r.enabled));
            Assert.DoesNotContain(resting, r => r.enabled);
            Run(1.5f);
            Assert.DoesNotContain(blinks, r => r.enabled);
            Assert.All(resting, r => Assert.True(r.enabled));
            Assert.Empty(Errors);
        }

        // Rule: a strike that begins while the light is on is not dodged: it takes a heart.
        [Fact]
        public void AStrikeBegunWithTheLightOnTakesAHeart()
        {
            BossEnemyController boss = ReachBossAttack();
            WeakPointController point = boss.WeakPoints[5];
            var (before, after) = NextStrike(boss, done => RunUntil(done, 6f, () => Aim(point.transform.position)));
            Assert.Equal(before - 1f, after);
            Run(0.1f);
            Assert.False(Ctrl.Girl.View.FbxAnimation.IsPlaying("JumpFly"));
            Assert.Empty(Errors);
        }

        // Job 5: the health bar follows the weak points' health; a third of them burnt sends the boss off to rest and the
        // enemies round comes back; 22 s later it has walked away.
        [Fact]
        public void AThirdOfTheWeakPointsBurntSendsTheBossToRest()
        {
            BossEnemyController boss = ReachBossAttack();
            Slider bar = Find("HealthSlider").GetComponent<Slider>();
            Assert.True(Defend(() => boss.WeakPoints[0].Health < boss.WeakPoints[0].MaxHealth / 2f, 10f));
            Run(0.1f);
            Assert.Equal(boss.WeakPoints.Average(w => w.Health / w.MaxHealth), bar.value, 3);
            Assert.True(bar.value < 1f);

            Assert.True(Defend(() => boss.WeakPoints[0].IsDead, 10f));
            Assert.IsType<BossEnemyAttackState>(boss.StateMachine.State);
            Assert.True(Defend(() => boss.StateMachine.State is BossEnemyGoOutAndRelaxState, 15f));
            Assert.Equal(2, boss.WeakPoints.Count(w => w.IsDead));
            Run(1.5f);
            Assert.IsType<GamePlayVsEnemiesState>(Ctrl.StateMachine.State);
            Assert.Equal(2, Ctrl.Model.RoundIndex);
            Assert.Equal(0f, HealthBar.alpha);
            Assert.True(boss.gameObject.activeInHierarchy);
            Assert.True(Defend(() => !boss.gameObject.activeInHierarchy, 21f));
            Assert.IsType<GamePlayVsEnemiesState>(Ctrl.StateMachine.State);
            Assert.Empty(Errors);
        }

        // Job 5: with the last weak points burnt (four went in the two earlier rests) the boss dissolves with BossDying and
        // the world is won: its story is unlocked and saved, the story text shows with no interstitial though one is loaded
        // (not the second world), and Continue reloads into the next world of WorldsOrderList with the same girl.
        [Fact]
        public void LastWeakPointsBurntKillTheBossAndWinTheWorld()
        {
            BossEnemyController boss = ReachBossAttack();
            foreach (WeakPointController point in boss.WeakPoints.Skip(2))
            {
                point.Health = 0f;
                point.IsDead = true;
                point.IsInteractable = false;
            }
            Assert.True(Defend(() => boss.StateMachine.State is BossEnemyDeadState, 15f));
            Run(0.1f);
            Assert.True(Sound.BossDying.isPlaying);
            Assert.IsType<GamePlayVsBossState>(Ctrl.StateMachine.State);
            Assert.True(RunUntil(() => Ctrl.StateMachine.State is GameOverState, 5.5f));
            Assert.True(boss == null);
            Assert.False(Saved.PlayerSavableConfig.Player.MapBosesStoriesToUnlockStatus[EWorldType.Granny]);

            var girlModel = Ctrl.Girl.Model;
            var won = Ctrl;
            Assert.True(MonoSingleton<AdsService>.Instance.IsLoaded);
            int shown = StandIn.Shown;
            Assert.True(RunUntil(() => Ctrl.View.GoStoryTextsContainer.GetComponentInChildren<StoryTextController>() != null, 3f));
            Assert.Equal(shown, StandIn.Shown);
            Assert.True(Saved.PlayerSavableConfig.Player.MapBosesStoriesToUnlockStatus[EWorldType.Granny]);
            Assert.True(RunUntil(() => Find("ContinueBtn")?.activeInHierarchy == true, 10f));
            Click("ContinueBtn");
            Assert.True(RunUntil(() => Ctrl != won && Ctrl.Girl != null, 5f));
            Assert.Equal(Model.StaticConfigs.GameSettingsStaticConfig.WorldsOrderList[1], Ctrl.Model.CurrentWorldType);
            Assert.Same(girlModel, Ctrl.Girl.Model);
            Assert.Empty(Errors);
        }
    }
}
