/*
 * DiagnosticCommand reads attributes on the target object's type. The DebugPanel attribute gives a
 * paged log console with copy, clear and mail. The counter attributes each draw one label. With
 * Frames.CallOnGUI on, the tests click GUI labels and read back the strings in GUI.Drawn.
 */
using SyroLio.Core;
using SyroLio.Debugs;
using SyroLio.UI.Diagnostics;
using UnityEngine;
using Xunit;

namespace Courage.Tests.Parts
{
    /// <summary>
    /// Marks a type for which DiagnosticCommand creates the debug panel.
    /// </summary>
    [DebugPanel]
    public class DebugTarget { }

    /// <summary>
    /// Asks for the FPS, memory and accelerometer labels, with the memory one in white.
    /// </summary>
    [FPSCounter, MemoryCounter(DiagnosticColor.White), AccelerometrCounter]
    public class CountersTarget { }

    public class DiagnosticsTests : PartsTest
    {
        /// <summary>
        /// Advancing 0.1 s in 0.05 s steps gives exactly two frames.
        /// </summary>
        static void Click(string label)
        {
            // The click acts in one frame, the next frame shows its result.
            GUI.SimulateClick(label);
            Frames.Advance(0.1f, 0.05f);
        }

        [Fact]
        public void Debug_panel_collects_pages_copies_clears_and_mails_the_log()
        {
            Frames.CallOnGUI = true;
            // Cleared so that Single sees only the mail link opened here.
            Application.OpenedUrls.Clear();
            var diagnostics = MonoCommand.ExecuteOn<DiagnosticCommand>(new GameObject("Diagnostics"), new DebugTarget());
            Frames.Step(0.05f);
            Assert.NotNull(MonoSingleton<DebugPanel>.Instance);
            // Sixty entries are enough to need a second console page.
            for (var i = 0; i < 60; i++)
                Debug.Log("line " + i);

            // "..." opens the menu that offers Send log.
            Click("...");
            Assert.Contains("Send log", GUI.Drawn);
            Click("Send log");
            var url = Assert.Single(Application.OpenedUrls);
            Assert.StartsWith("mailto:debug.logs%40studio.example?subject=Logs%20", url);
            // The body is URL-encoded, with each entry written as its type label, a newline and
            // its text.
            Assert.Contains("Log%3A%0Aline%2059%0A", url);

            // 60 logs are 121 rows: the console opens on the last of two pages of 100.
            Click("...");
            Assert.Contains("Previous", GUI.Drawn);
            Assert.DoesNotContain("Next", GUI.Drawn);
            Assert.Contains(GUI.Drawn, t => t.StartsWith("Log:\nline 50\n"));
            Click("Previous");
            Assert.Contains("Next", GUI.Drawn);
            Assert.Contains(GUI.Drawn, t => t.StartsWith("Log:\nline 0\n") && t.EndsWith("line 49"));

            Click("Copy");
            Assert.StartsWith("Log:\nline 0\n", UniClipboard.GetText());
            // Copy takes the whole log across both pages and ends with a Protocol section.
            Assert.EndsWith("line 59\n\n\nProtocol\n", UniClipboard.GetText());
            Click("Clear");
            Debug.LogWarning("late");
            Click("Copy");
            // After Clear, the warning is the first entry, under its own Warning label.
            Assert.StartsWith("Warning:\nlate\n", UniClipboard.GetText());

            // Ending the diagnostics takes the panel away with it.
            diagnostics.Terminate();
            // One frame lets the panel be destroyed.
            Frames.Step(0.05f);
            Assert.Null(Object.FindObjectOfType<DebugPanel>());
            Assert.Empty(Errors);
        }

        [Fact]
        public void Diagnostics_draw_fps_memory_and_accelerometer_of_the_target_type()
        {
            Frames.CallOnGUI = true;
            Input.acceleration = new Vector3(0.5f, -0.25f, 0f);
            MonoCommand.ExecuteOn<DiagnosticCommand>(new GameObject("Diagnostics"), new CountersTarget());
            // One second in 1/20 s frames gives 20 frames, shown as FPS 20.00.
            Frames.Advance(1f, 1f / 20f);

            Assert.Contains("FPS: " + 20f.ToString("f2"), GUI.Drawn);
            // The accelerometer label shows each axis with the F format.
            Assert.Contains(string.Format("X:{0:F},Y:{1:F}, Z:{2:F}", 0.5f, -0.25f, 0f), GUI.Drawn);
            // The memory counter is drawn as a bare integer.
            Assert.Contains(GUI.Drawn, t => int.TryParse(t, out _));
            // The three attributes give exactly three labels.
            Assert.Equal(3, GUI.Drawn.Count);

            // Frames are counted in real time whatever the game speed.
            Time.timeScale = 0.5f;
            // 1.5 s of frames at 1/40 s still reads as 40 FPS with timeScale at 0.5.
            Frames.Advance(1.5f, 1f / 40f);
            // timeScale is reset so later tests run at normal speed.
            Time.timeScale = 1f;
            Assert.Contains("FPS: " + 40f.ToString("f2"), GUI.Drawn);
            Assert.Empty(Errors);
        }
    }
}
