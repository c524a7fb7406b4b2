using Courage.Enums.Game;
using Courage.UI.Game.Characters.Enemies.BossEnemy.States;
using Courage.UI.Game.States;
using AudienceNetwork;
using Xunit;

namespace Courage.Tests.Bosses
{
    public class WorldSequenceTests : BossTest
    {
        bool Showing(string name) { return Find(name) != null && Active(name); }

        // Job 4: the second world won (its three weak points burnt over three visits of its boss) unlocks its story and
        // shows the loaded interstitial, then the world's story; Continue loads the next world with the same girl model.
        [Fact]
        public void WinningTheSecondWorldShowsTheAdAndItsStoryThenTheNextWorldWithTheSameGirl()
        {
            StartWorld(EWorldType.Fish);
            for (int i = 0; i < 3; i++)
            {
                UntilAttack();
                Burn(Boss.WeakPoints[i]);
            }
            Assert.IsType<BossEnemyDeadState>(Boss.StateMachine.State);
            Until(() => Ctrl.StateMachine.State is GameOverState, 6f);
            int shown = StandIn.Shown;
            Until(() => Showing("ContinueBtn"), 4f);
            Assert.Equal(shown + 1, StandIn.Shown);
            Assert.True(Saved.PlayerSavableConfig.Player.MapBosesStoriesToUnlockStatus[EWorldType.Fish]);
            Assert.True(Active("FishStory"));
            Assert.False(Active("PuppetStory") || Active("GameEndStory"));

            var won = Ctrl;
            Click("ContinueBtn");
            Step(1.6f);
            Assert.NotSame(won, Ctrl);
            Assert.Equal(EWorldType.Puppet, Ctrl.Model.CurrentWorldType);
            Assert.Same(GirlModel, Ctrl.Girl.Model);
            Assert.IsType<GamePlayVsEnemiesState>(Ctrl.StateMachine.State);
            Assert.Empty(Errors);
        }

        // No interstitial after the second world when none is loaded: the story comes straight away. (After another
        // world, see Enemies.BossFightTests.)
        [Fact]
        public void WithoutALoadedAdTheSecondWorldsStoryComesStraightAway()
        {
            StandIn.FailNextLoads(1000);
            StartWorld(EWorldType.Fish);
            UntilAttack();
            Boss.ApplyDeadState();
            Until(() => Ctrl.StateMachine.State is GameOverState, 6f);
            int shown = StandIn.Shown;
            Until(() => Showing("ContinueBtn"), 4f);
            StandIn.FailNextLoads(0);
            Assert.Equal(shown, StandIn.Shown);
            Assert.True(Active("FishStory"));
            Assert.Empty(Errors);
        }

        // The last world won: its story, then the win pop-up; Exit plays the ending story and loads the menu, whose
        // Stories screen shows the won world's story and keeps the others locked.
        [Fact]
        public void WinningTheLastWorldEndsWithTheEndingStoryThenTheMenu()
        {
            StartWorld(EWorldType.Hospital);
            UntilAttack();
            Boss.ApplyDeadState();
            Until(() => Showing("ContinueBtn"), 10f);
            Assert.True(Active("HospitalStory"));
            Click("ContinueBtn");
            Until(() => Showing("GameWin"), 3f);
            Assert.False(Active("GameOver"));

            Click("ExitBtn");
            Until(() => Showing("ContinueBtn"), 3f);
            Assert.True(Active("GameEndStory"));
            Assert.False(Active("HospitalStory"));
            Click("ContinueBtn");
            Until(() => Scene == "Menu", 4f);

            Step(3f);
            Click("StoriesBtn");
            Step(1.5f);
            for (int i = 0; i < 3; i++)
                Click("RightBtn");
            Step(0.5f);
            Assert.True(Active("HospitalStory") && !Active("HospitalLocked"));
            Click("LeftBtn");
            Step(0.5f);
            Assert.True(Active("PuppetLocked") && !Active("PuppetStory"));
            Assert.Empty(Errors);
        }
    }
}
