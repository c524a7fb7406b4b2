/*
 * Two tests drive the game scene through the GameTest helpers. The first stops inside the intro
 * story to check that GameInitState holds the girl still until Continue, then that
 * GamePlayVsEnemiesState moves her at WalkingSpeed along MovingVector with the camera following.
 * The second subscribes to InputController.OnFingerDown and checks each report against the touch's
 * world point.
 */
using System.Collections.Generic;
using Courage.UI.Game.States;
using Courage.UI.Game.StoryTexts;
using UnityEngine;
using Xunit;

namespace Courage.Tests.Game
{
    public class GameStartTests : GameTest
    {
        // Job 1: Play builds the scene under the intro story; Continue fades it out and the girl starts down the stairs.
        [Fact]
        public void IntroStoryWaitsForContinueThenTheGirlWalksDownTheStairs()
        {
            // The unseeded Boot is used rather than Play, because Play would click Continue before
            // the intro story could be inspected.
            Boot();
            Click("PlayBtn");
            // 3.5 s is the same wait Play uses after PlayBtn, so the story and its Continue button
            // are up by now.
            Run(3.5f);
            Assert.IsType<GameInitState>(Ctrl.StateMachine.State);
            Assert.True(Active("BeforeFirstLevelStory"));
            Assert.True(Active("ContinueBtn"));
            Assert.All(Ctrl.View.UIHearts, h => Assert.True(h.IsFull));
            Vector3 start = Ctrl.Girl.transform.position;
            // An unchanged position after a further second shows the story blocks any movement.
            Run(1f);
            Assert.Equal(start, Ctrl.Girl.transform.position);

            Click("ContinueBtn");
            // 1.6 s matches Play's wait after Continue, long enough for the story to fade and be
            // removed.
            Run(1.6f);
            Assert.IsType<GamePlayVsEnemiesState>(Ctrl.StateMachine.State);
            Assert.Null(Ctrl.View.GoStoryTextsContainer.GetComponentInChildren<StoryTextController>());
            Assert.Equal(1, Ctrl.Model.RoundIndex);
            Assert.True(Sound.LevelMusic.isPlaying);
            Vector3 from = Ctrl.Girl.transform.position;
            Run(1f);
            Vector3 step = Ctrl.Girl.transform.position - from;
            // Distance over one simulated second equals WalkingSpeed, compared to two decimal
            // places.
            Assert.Equal(Ctrl.Girl.Model.WalkingSpeed, step.magnitude, 2);
            // The step points within half a degree of MovingVector.
            Assert.True(Vector3.Angle(step, Ctrl.Model.MovingVector) < 0.5f);
            // The camera must keep the girl's CameraMount inside its rect.
            Assert.True(Ctrl.View.MainCameraRect.Contains(Ctrl.Girl.View.CameraMount.position));
            Assert.Empty(Errors);
        }

        // Input: a held touch reaches GameInputController each frame as finger-down at its world point; release lifts it.
        [Fact]
        public void HeldTouchIsReportedAtItsWorldPointUntilReleased()
        {
            Play();
            var reports = new List<(bool down, Vector3 at)>();
            Ctrl.InputController.OnFingerDown += (down, at) => reports.Add((down, at));
            Camera camera = Ctrl.View.MainCamera;

            // The reported point is compared in 2D to ScreenToWorldPoint of the same screen point,
            // to one decimal place, so z is ignored.
            Courage.Host.Game.Touch(640f, 360f);
            Run(0.1f);
            Assert.True(reports[reports.Count - 1].down);
            Assert.Equal(0f, Vector2.Distance(camera.ScreenToWorldPoint(new Vector3(640f, 360f)), reports[reports.Count - 1].at), 1);
            // Moving a held touch updates the point without any release in between.
            Courage.Host.Game.Touch(1000f, 200f);
            Run(0.1f);
            Assert.True(reports[reports.Count - 1].down);
            Assert.Equal(0f, Vector2.Distance(camera.ScreenToWorldPoint(new Vector3(1000f, 200f)), reports[reports.Count - 1].at), 1);

            // After release, the last report has down set to false.
            Courage.Host.Game.Release();
            Run(0.1f);
            Assert.False(reports[reports.Count - 1].down);
            Assert.Empty(Errors);
        }
    }
}
