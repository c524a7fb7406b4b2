using Courage.Enums;
using Courage.UI.Game;
using Courage.UI.Menu;
using UnityEngine;
using Xunit;

namespace Courage.Tests.App
{
    public class MenuTests : StartTest
    {
        static MenuView View { get { return Object.FindObjectOfType<MenuView>(); } }

        // Job 4: the splash covers the menu for 2.5 s, then fades and the menu music starts.
        [Fact]
        public void SplashFadesAfterTwoAndAHalfSecondsThenMenuMusicStarts()
        {
            Boot(2.4f);
            Assert.Equal(1f, View.SplashImg.color.a);
            Assert.True(View.SplashImg.raycastTarget);
            Assert.False(Sound.MenuMusic.isPlaying);

            Run(0.5f);
            Assert.Equal(0f, View.SplashImg.color.a);
            Assert.False(View.SplashImg.raycastTarget);
            Assert.True(Sound.MenuMusic.isPlaying);
            Assert.Empty(Errors);
        }

        // Rule: while the splash covers the menu it takes the tap, so Play under it is refused; once it has faded Play is
        // taken and Game loads without the menu music.
        [Fact]
        public void PlayUnderTheSplashIsRefusedAndTakenOnceItHasFaded()
        {
            Boot(1f);
            Assert.False(Click("PlayBtn"));
            Assert.Equal("SplashImg", Courage.Host.Game.CoveredBy);
            Run(2f);
            Assert.True(Click("PlayBtn"));
            Run(5f);
            Assert.Equal("Game", Scene);
            Assert.False(Sound.MenuMusic.isPlaying);
            Assert.Empty(Errors);
        }

        // Job 4: Play resets the tutorials and saves, stops the menu music, fades to black, then loads Game with the first world.
        [Fact]
        public void PlayResetsTutorialsAndLoadsGameWithFirstWorld()
        {
            Boot();
            Model.SavableConfigs.PlayerSavableConfig.Player.MapTutorialsToCompletionStatus[ETutorialType.GameBegin] = true;
            Click("PlayBtn");

            Assert.False(new Configs.SavableConfigs().PlayerSavableConfig.Player.MapTutorialsToCompletionStatus[ETutorialType.GameBegin]);
            Run(0.8f);
            Assert.Equal("Menu", Scene);
            Assert.InRange(Fader.color.a, 0.5f, 0.99f);
            Run(0.8f);
            Assert.Equal("Game", Scene);
            Assert.False(Sound.MenuMusic.isPlaying);
            var args = Object.FindObjectOfType<GameSceneController>().Params;
            Assert.Equal(Model.StaticConfigs.GameSettingsStaticConfig.WorldsOrderList[0], args.WorldType);
            Assert.True(args.ShowStoryText);
            Assert.Empty(Errors);
        }

        // Job 4: Stories fades and loads the Stories scene; the Music toggle saves and silences the music mixer.
        [Fact]
        public void MusicToggleSavesAndStoriesLoadsStoriesScene()
        {
            Boot();
            Click("MusicBtn");
            Assert.False(new Configs.SavableConfigs().AppSettingsSavableConfig.MusicOn);
            Assert.Equal(-80f, Mixer("MusicVolume"));
            Assert.Equal(0f, Mixer("SfxVolume"));

            Click("StoriesBtn");
            Run(0.9f);
            Assert.Equal("Menu", Scene);
            Run(0.2f);
            Assert.Equal("Stories", Scene);
            Assert.Empty(Errors);
        }
    }
}
