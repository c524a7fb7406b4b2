/*
 * The test class serves as the StateMachine's IStateMachineContainer, and Track appends each
 * AsyncToken's outcome to _ended in the order they finish. One test saves, shares and reloads a
 * screenshot. One answers a native dialog and pickers by SendMessage. One checks that the follow,
 * timer and delayed-state commands advance only with frames.
 */
using System.Collections.Generic;
using System.IO;
using SyroLio.Commands;
using SyroLio.Core;
using SyroLio.UI;
using SyroLio.UI.Commands;
using UnityEngine;
using Xunit;

namespace Courage.Tests.Parts
{
    /// <summary>
    /// Idle is an empty state used as the state that ApplyStateInCommand applies.
    /// </summary>
    public class Idle : StateCommand { }

    public class DeviceCommandsTests : PartsTest, IStateMachineContainer
    {
        /// <summary>
        /// This must be set before the StateMachine is built with this container.
        /// </summary>
        public GameObject GameObject { get; private set; }
        /// <summary>
        /// Next does nothing; the tests only inspect machine.State.
        /// </summary>
        public void Next(StateCommand previousState) { }

        /// <summary>
        /// xUnit makes a fresh instance per test, so each test starts with an empty list.
        /// </summary>
        readonly List<string> _ended = new List<string>();

        /// <summary>
        /// Success appends "name done" and failure appends "name failed", so the list shows both
        /// the order and the outcome.
        /// </summary>
        void Track<T>(string name, AsyncToken<T> token)
        {
            token.AddResponder(new Responder<T>(c => _ended.Add(name + " done"), c => _ended.Add(name + " failed")));
        }

        [Fact]
        public void Screenshot_of_a_world_rect_is_saved_shared_and_loaded_back_as_a_square_texture()
        {
            var camera = new GameObject("Camera").AddComponent<Camera>();
            camera.tag = "MainCamera";
            camera.orthographicSize = 3.6f;
            // The rect is 1.28 by 2.56 world units, twice as tall as wide, matching the 128 by 256
            // image checked below.
            var corners = new[] { new Vector3(-0.64f, -1.28f), new Vector3(-0.64f, 1.28f), new Vector3(0.64f, 1.28f), new Vector3(0.64f, -1.28f) };
            string shot = null;
            var take = MonoCommand.Execute<TakeScreenshotCommand>(new TakeScreenshotCommand.ParamsClass("shot", camera, corners));
            // Sharing starts inside the responder, so it receives the saved path from c.Result.
            take.GetAsyncTokenAdapter<TakeScreenshotCommand>().AddResponder(new Responder<TakeScreenshotCommand>(c =>
            {
                shot = c.Result;
                MonoCommand.ExecuteOn<NativeShareCommand>(camera.gameObject, new NativeShareCommand.ParamsClass("My steps", c.Result));
            }));
            Run(0.1f);
            // The file is written as Screenshots/<name>.png under persistentDataPath.
            Assert.Equal(Path.Combine(Application.persistentDataPath, "Screenshots", "shot.png"), shot);
            // The share passes a file URI to the saved image with the png MIME type.
            Assert.Contains("android.net.Uri.parse(\"file://" + shot + "\")", AndroidJavaObject.Calls);
            Assert.Contains("android.content.Intent.setType(\"image/png\")", AndroidJavaObject.Calls);

            // LoadImage replaces the 2 by 2 size with the file's own size.
            var texture = new Texture2D(2, 2);
            Assert.True(texture.LoadImage(File.ReadAllBytes(shot)));
            Assert.Equal((128, 256), (texture.width, texture.height));

            Track("save", MonoCommand.Execute<SaveTextureToDeviceCommand>(texture, "photo").AsyncToken);
            var material = new Material();
            Track("load", MonoCommand.Execute<LoadTextureFromDeviceCommand>("photo", material).AsyncToken);
            // Loading a name that was never saved must fail its token rather than throw.
            Track("missing", MonoCommand.Execute<LoadTextureFromDeviceCommand>("nothing", new Material()).AsyncToken);
            Run(0.5f);
            // The saves and loads finish in the order they were started.
            Assert.Equal(new[] { "save done", "load done", "missing failed" }, _ended);
            Assert.Equal(256, material.mainTexture.height);
            // Scale (1, 0.5) with offset (0, 0.5) maps the upper half of the 128 by 256 texture, a
            // 128 by 128 square.
            Assert.Equal(new Vector2(1f, 0.5f), material.mainTextureScale);
            Assert.Equal(new Vector2(0f, 0.5f), material.mainTextureOffset);
            Assert.Empty(Errors);
        }

        [Fact]
        public void Native_dialog_and_picker_answers_finish_their_commands()
        {
            PromptDialogCommand answered = null;
            // The native answer arrives by SendMessage to the object named PromptDialogCommand,
            // and OK counts as positive.
            UIManager.ShowWarningDialog("Quit?", c => answered = c);
            Run(0.1f);
            GameObject.Find("PromptDialogCommand").SendMessage("OnAlertButtonClicked", "OK");
            Assert.True(answered.IsPositiveClick);

            // True asks the camera and false the gallery; the gallery call also passes 0.5.
            Track("camera", MonoCommand.ExecuteOn<TakeTextureFromDeviceCommand>(new GameObject("A"), "photo", true).AsyncToken);
            Track("gallery", MonoCommand.ExecuteOn<TakeTextureFromDeviceCommand>(new GameObject("B"), "photo", false, 0.5f).AsyncToken);
            Run(0.1f);
            GameObject.Find("A").SendMessage("OnImageLoaded", "/photos/1.png");
            GameObject.Find("B").SendMessage("OnCancel");
            // OnImageLoaded completes a picker, and OnCancel fails it.
            Assert.Equal(new[] { "camera done", "gallery failed" }, _ended);
            Assert.Empty(Errors);
        }

        [Fact]
        public void Follow_timer_and_delayed_state_run_on_frames()
        {
            // Set before new StateMachine(this).
            GameObject = new GameObject("Machine");
            var target = new GameObject("Follower").transform;
            var destination = new GameObject("Girl").transform;
            destination.position = new Vector3(10f, 4f, 0f);
            // Smoothing time 0.3 s toward the destination plus the (1, 0) offset gives an x of 10
            // + 1 = 11.
            MonoCommand.ExecuteOn<SmoothFollowCommand>(target.gameObject, new SmoothFollowCommand.Parameters(target, destination, 0.3f, new Vector2(1f, 0f)));
            // The timer ends at 0.5 s and the state is applied at 0.75 s, so neither is done at
            // 0.4 s and both are done at 1.0 s.
            Track("timer", MonoCommand.ExecuteOn<TimeCommand>(GameObject, 0.5).AsyncToken);
            var machine = new StateMachine(this);
            MonoCommand.ExecuteOn<ApplyStateInCommand>(GameObject, machine, typeof(Idle), 0.75f);

            Run(0.4f);
            Assert.Empty(_ended);
            Assert.Null(machine.State);
            Run(0.6f);
            Assert.Equal(new[] { "timer done" }, _ended);
            Assert.IsType<Idle>(machine.State);
            // Three smoothing times bring the follower to its offset target, at its own height.
            Assert.Equal(11f, target.position.x, 0);
            Assert.Equal(0f, target.position.y);
            Assert.Empty(Errors);
        }
    }
}
