using System.IO;
using Courage.Configs;
using Courage.Enums;
using Courage.Enums.Game;
using Courage.UI.Game.PopUps;
using UnityEngine;
using Xunit;

namespace Courage.Tests.App
{
    public class SavesTests : StartTest
    {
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

            Quit();
            Boot();
            Assert.False(Model.SavableConfigs.AppSettingsSavableConfig.SoundOn);
            Assert.False(Find("SoundBtn").GetComponent<PausePopUp2StateButton>().IsOn);
            Assert.Equal(-80f, Mixer("SfxVolume"));
            Assert.Equal(0f, Mixer("MusicVolume"));
            Assert.Empty(Errors);
        }

        // Dictionaries keyed by enums are written with the names as keys and read back into the same entries.
        [Fact]
        public void EnumKeyedDictionariesRoundTrip()
        {
            var saved = new SavableConfigs();
            saved.PlayerSavableConfig.Player.MapBosesStoriesToUnlockStatus[EWorldType.Puppet] = true;
            saved.PlayerSavableConfig.Player.MapTutorialsToCompletionStatus[ETutorialType.FirsBoss] = true;
            saved.PlayerSavableConfig.Player.AmountOfDeaths = 7;
            saved.Save();

            Assert.Contains("\"Puppet\":true", System.IO.File.ReadAllText(File("PlayerSavableConfig")));
            var player = new SavableConfigs().PlayerSavableConfig.Player;
            Assert.True(player.MapBosesStoriesToUnlockStatus[EWorldType.Puppet]);
            Assert.False(player.MapBosesStoriesToUnlockStatus[EWorldType.Fish]);
            Assert.True(player.MapTutorialsToCompletionStatus[ETutorialType.FirsBoss]);
            Assert.Equal(7, player.AmountOfDeaths);
        }
    }
}
