using Courage.Enums.Game;
using Xunit;

namespace Courage.Tests.App
{
    public class SoundTests : StartTest
    {
        // Job 3: the 28 sources are cached from Resources; level and boss music fade out then stop, and fade back in.
        [Fact]
        public void MusicFadesOutStopsAndFadesBackIn()
        {
            Boot(0.5f);
            Assert.Equal(28, Sound.GoAudioSourcesContainer.transform.childCount);
            Sound.PlayMusic(false, EWorldType.Fish);
            Sound.PlayMusic(true, EWorldType.Fish);
            Assert.True(Sound.LevelMusic2.isPlaying && Sound.FishBossMusic.isPlaying);

            Sound.StopMusic();
            Run(0.25f);
            Assert.True(Sound.FishBossMusic.isPlaying);
            Assert.InRange(Sound.FishBossMusic.volume, 0.01f, 0.99f);
            Run(0.3f);
            Assert.False(Sound.FishBossMusic.isPlaying);
            Assert.False(Sound.LevelMusic2.isPlaying);
            Assert.Equal(0f, Sound.FishBossMusic.volume);

            Sound.PlayMusic(true, EWorldType.Fish);
            Run(0.55f);
            Assert.True(Sound.FishBossMusic.isPlaying);
            Assert.Equal(Sound.FishBossMusicDefaultVolume, Sound.FishBossMusic.volume);

            // Menu music played again during its 1.5 s fade-out keeps playing at its volume.
            Sound.PlayMenuMusic();
            Run(0.5f);
            Sound.StopMenuMusic();
            Run(0.5f);
            Sound.PlayMenuMusic();
            Run(1.5f);
            Assert.True(Sound.MenuMusic.isPlaying);
            Assert.Equal(Sound.MenuMusicDefaultVolume, Sound.MenuMusic.volume);
            Assert.Empty(Errors);
        }
    }
}
