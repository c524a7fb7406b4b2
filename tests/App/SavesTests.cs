/*
 * Checks that the menu's Sound toggle persists. It is written as JSON under the test's persistent
 * data path, survives Quit and a second Boot, and is reapplied to the button and the effects
 * mixer.
 */
using System.IO;
using Courage.UI.Game.PopUps;
using UnityEngine;
using Xunit;

namespace Courage.Tests.App
{
    public class SavesTests : StartTest
    {
        /// <summary>
        /// Builds the path Documents/SavableConfigs/&lt;name&gt;.json under the persistent data
        /// path.
        /// </summary>
        static string File(string name)
        {
            return Path.Combine(Application.persistentDataPath, "Documents", "SavableConfigs", name + ".json");
        }

        // Job 2 (and the menu's Sound toggle): the click saves the setting as JSON, mutes effects, and a restart loads it back.
        [Fact]
        public void SoundToggleIsSavedAndSurvivesRestart()
        {
            Boot();
            Assert.True(Click("SoundBtn"));

            Assert.Contains("\"SoundOn\":false", System.IO.File.ReadAllText(File("AppSettingsSavableConfig")));
            Assert.True(System.IO.File.Exists(File("PlayerSavableConfig")));
            Assert.Equal(-80f, Mixer("SfxVolume"));

            // Quit followed by Boot acts as a restart, so the second boot must read the saved
            // files back.
            Quit();
            Boot();
            Assert.False(Model.SavableConfigs.AppSettingsSavableConfig.SoundOn);
            Assert.False(Find("SoundBtn").GetComponent<PausePopUp2StateButton>().IsOn);
            Assert.Equal(-80f, Mixer("SfxVolume"));
            // Music stays at 0 dB because only the sound setting changed.
            Assert.Equal(0f, Mixer("MusicVolume"));
            Assert.Empty(Errors);
        }
    }
}
