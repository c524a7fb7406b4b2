/*
 * Walks the Stories scene from the menu. It pages right through the worlds and checks each page's
 * locked or story child and the arrows at both ends. Back must then return to a menu that has no
 * splash, plays music, and whose fader ends hidden.
 */
using Courage.Enums.Game;
using Courage.UI.Menu;
using UnityEngine;
using Xunit;

namespace Courage.Tests.App
{
    public class StoriesTests : StartTest
    {
        // Job 5: pages follow the world order, locked or unlocked from the save; arrows only where there is a next world; Back returns without the splash.
        [Fact]
        public void BrowsesBossStoriesAndReturnsToMenuWithoutSplash()
        {
            Boot();
            // Only Fish is unlocked in memory, so Granny and Hospital show their locked child.
            Model.SavableConfigs.PlayerSavableConfig.Player.MapBosesStoriesToUnlockStatus[EWorldType.Fish] = true;
            Click("StoriesBtn");
            // 1.5 s covers the fade and the load of the Stories scene.
            Run(1.5f);

            Assert.True(Active("GrannyPage") && Active("GrannyLocked"));
            Assert.False(Active("GrannyStory") || Active("FishPage"));
            Assert.False(Active("LeftBtn"));
            Assert.True(Active("RightBtn"));

            Click("RightBtn");
            Run(0.5f);
            Assert.True(Active("FishPage") && Active("FishStory"));
            Assert.False(Active("FishLocked") || Active("GrannyPage"));
            Assert.True(Active("LeftBtn") && Active("RightBtn"));

            // Two clicks without stepping in between still move two pages, from Fish to Hospital.
            Click("RightBtn");
            Click("RightBtn");
            Run(0.5f);
            Assert.True(Active("HospitalPage") && Active("HospitalLocked"));
            Assert.False(Active("RightBtn"));
            // On the last page the right arrow is inactive, so the click is refused.
            Assert.False(Click("RightBtn"));

            Click("BackBtn");
            Run(1.1f);
            Assert.Equal("Menu", Scene);
            Assert.False(Object.FindObjectOfType<MenuSceneController>().Params.ShowSplashImage);
            // Without the splash the menu takes taps at once.
            Assert.False(Object.FindObjectOfType<MenuView>().SplashImg.raycastTarget);
            Assert.True(Sound.MenuMusic.isPlaying);
            // After 2.7 s in total since Back, the fade-in has finished and the fader is switched
            // off.
            Run(1.6f);
            Assert.False(Fader.gameObject.activeSelf);
            Assert.Empty(Errors);
        }
    }
}
