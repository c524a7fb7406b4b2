/*
 * Singleton that owns the game's sounds. It instantiates AudioSource prefabs from Resources into
 * one container object, records the starting volumes of the music tracks, and plays or stops
 * tracks with DOTween fades. CreateAllResourcesCache needs the container made in Init. It must
 * also run before any play call, because the fades target the recorded volumes, which stay 0 until
 * then. Music and effects are switched on or off through two exposed parameters of the main mixer,
 * driven by the saved app settings.
 */
using DG.Tweening;
using Courage.Enums.Game;
using SyroLio.Core;
using SyroLio.UI;
using UnityEngine;
using SyroLio;

#pragma warning disable 649

namespace Courage.Sound.SoundManagers.GlobalSoundManager
{
    public class GlobalSoundManager : MonoSingleton<GlobalSoundManager>
    {
        /// <summary>
        /// Name of the child object that parents every AudioSource instantiated here.
        /// </summary>
        public const string kGoAudioSourcesContainerName = "AudioSources";

        /// <summary>
        /// Resources path pattern in which {0} is the prefab file name, e.g.
        /// Sound/AudioSources/LevelMusic.
        /// </summary>
        public const string kAudioSourcesPrefabsFilePathsForm = "Sound/AudioSources/{0}";

        public const string kAudioMixersPrefabsFilePathsForm =
            "Sound/AudioMixers/{0}";

        /// <summary>
        /// Loaded from Resources in Init, replacing any value set in the inspector.
        /// </summary>
        public AudioMixersHolder AudioMixers;

        public AudioSource LevelMusic;
        public AudioSource LevelMusic2;
        public AudioSource GrannyBossMusic;
        public AudioSource FishBossMusic;
        public AudioSource PuppetBossMusic;

        public AudioSource HospitalBossMusic;
        public AudioSource TitleScreenMusic;
        public AudioSource OneHitLeftMusic;
        public AudioSource BossAppearingNoise;
        public AudioSource FishBubbles;
        public AudioSource CakeMoan;
        public AudioSource FlappingWing1;
        public AudioSource FlappingWing2;
        public AudioSource CrawlingMonsterBlades;
        public AudioSource Mom;
        public AudioSource LeaveMeAlone;
        public AudioSource TraceyScreaming1;
        public AudioSource TraceyScreaming2;
        public AudioSource LetsGo;
        public AudioSource FlashlightClick;
        public AudioSource BurningEnemies;
        public AudioSource GoblinsChanting;
        public AudioSource BossMonsterRoar;
        public AudioSource GrannyKnifeSwipe;
        public AudioSource PuppetAttack;
        public AudioSource PuppetLaugh;
        public AudioSource BossDying;
        public AudioSource MenuMusic;

        public GameObject GoAudioSourcesContainer { get; private set; }

        /// <summary>
        /// Starting volumes of the music tracks. The play methods fade up to these, and they are 0
        /// until CreateAllResourcesCache records them.
        /// </summary>
        public float LevelMusicDefaultVolume { get; private set; }
        public float LevelMusic2DefaultVolume { get; private set; }
        public float GrannyBossMusicDefaultVolume { get; private set; }
        public float PuppetBossMusicDefaultVolume { get; private set; }
        public float FishBossMusicDefaultVolume { get; private set; }
        public float HospitalBossMusicDefaultVolume { get; private set; }
        public float OneHitLeftMusicDefaultVolume { get; private set; }
        public float GoblinsChantingDefaultVolume { get; private set; }
        public float MenuMusicDefaultVolume { get; private set; }

        /// <summary>
        /// Set once the volumes are recorded, so that later cache calls do not overwrite them.
        /// </summary>
        private bool _defaultVolumesSaved;

        protected override void Init()
        {
            base.Init();

            // The container is parented under this singleton with its world position kept.
            GoAudioSourcesContainer = new GameObject(kGoAudioSourcesContainerName);
            GoAudioSourcesContainer.transform.SetParent(transform, true);

            AudioMixers = Resources.Load<AudioMixersHolder>(string.Format(kAudioMixersPrefabsFilePathsForm, "AudioMixersHolder"));
        }

        /// <summary>
        /// A repeated call creates nothing new, because each field that already holds a source,
        /// including one set in the inspector, is skipped.
        /// </summary>
        public void CreateAllResourcesCache()
        {
            CacheAudioSource(ref LevelMusic, "LevelMusic");
            CacheAudioSource(ref LevelMusic2, "LevelMusic2");
            CacheAudioSource(ref GrannyBossMusic, "GrannyBossMusic");
            CacheAudioSource(ref PuppetBossMusic, "PuppetBossMusic");
            CacheAudioSource(ref FishBossMusic, "FishBossMusic");
            CacheAudioSource(ref HospitalBossMusic, "HospitalBossMusic");
            CacheAudioSource(ref TitleScreenMusic, "TitleScreenMusic");
            CacheAudioSource(ref OneHitLeftMusic, "OneHitLeftMusic");
            CacheAudioSource(ref BossAppearingNoise, "BossAppearingNoise");
            CacheAudioSource(ref FishBubbles, "FishBubbles");
            CacheAudioSource(ref CakeMoan, "CakeMoan");
            CacheAudioSource(ref FlappingWing1, "FlappingWing1");
            CacheAudioSource(ref FlappingWing2, "FlappingWing2");
            CacheAudioSource(ref CrawlingMonsterBlades, "CrawlingMonsterBlades");
            CacheAudioSource(ref Mom, "Mom");
            CacheAudioSource(ref LeaveMeAlone, "LeaveMeAlone");
            CacheAudioSource(ref TraceyScreaming1, "TraceyScreaming1");
            CacheAudioSource(ref TraceyScreaming2, "TraceyScreaming2");
            CacheAudioSource(ref LetsGo, "LetsGo");
            CacheAudioSource(ref FlashlightClick, "FlashlightClick");
            CacheAudioSource(ref BurningEnemies, "BurningEnemies");
            CacheAudioSource(ref GoblinsChanting, "GoblinsChanting");
            CacheAudioSource(ref BossMonsterRoar, "BossMonsterRoar");
            CacheAudioSource(ref GrannyKnifeSwipe, "GrannyKnifeSwipe");
            CacheAudioSource(ref PuppetAttack, "PuppetAttack");
            CacheAudioSource(ref PuppetLaugh, "PuppetLaugh");  
            CacheAudioSource(ref BossDying, "BossDying");
            CacheAudioSource(ref MenuMusic, "MenuMusic");

            // Recording happens only on the first call, while the volumes are still as the prefabs
            // or inspector set them. Without the flag, a later call made after fades had moved the
            // volumes would store the faded levels.
            if (!_defaultVolumesSaved) // Save default volumes that can be changed in the inspector
            {
                LevelMusicDefaultVolume = LevelMusic.volume;
                LevelMusic2DefaultVolume = LevelMusic2.volume;
                GrannyBossMusicDefaultVolume = GrannyBossMusic.volume;
                PuppetBossMusicDefaultVolume = PuppetBossMusic.volume;
                FishBossMusicDefaultVolume = FishBossMusic.volume;
                HospitalBossMusicDefaultVolume = HospitalBossMusic.volume;
                OneHitLeftMusicDefaultVolume = OneHitLeftMusic.volume;
                GoblinsChantingDefaultVolume = GoblinsChanting.volume;
                MenuMusicDefaultVolume = MenuMusic.volume;          

                _defaultVolumesSaved = true;
            }
        }

        /// <summary>
        /// Takes the field by ref so that the instantiated source is written straight into the
        /// caller's field.
        /// </summary>
        private void CacheAudioSource(ref AudioSource audioSource, string prefabFileName)
        {
            if (audioSource != null)
                return;

            audioSource =
                PrefabFactory.CreateInstance<AudioSource>(string.Format(kAudioSourcesPrefabsFilePathsForm,
                    prefabFileName));
            // Loads the clip's audio data at cache time rather than at first play.
            audioSource.clip.LoadAudioData();
            // Each cached source ends up under the container object, keeping its world position.
            audioSource.transform.SetParent(GoAudioSourcesContainer.transform, true);
        }

        /// <summary>
        /// Maps each saved flag to a linear level of 1 or 0 and pushes both levels to the mixer.
        /// Call it again after the settings change.
        /// </summary>
        public void UpdateAppVolume()
        {
            SetMusicVolume(AppModel.Instance.SavableConfigs.AppSettingsSavableConfig.MusicOn ? 1 : 0);
            SetSfxVolume(AppModel.Instance.SavableConfigs.AppSettingsSavableConfig.SoundOn ? 1 : 0);
        }

        /// <summary>
        /// The linear level is converted to decibels by SoundUtils.LinearToDecibel before being set
        /// on the exposed MusicVolume parameter.
        /// </summary>
        private void SetMusicVolume(float volumePower)
        {
            AudioMixers.MainMixer.SetFloat(AudioMixersHolder.kMainMixerMusicVolumeParam,
                SoundUtils.LinearToDecibel(volumePower));
        }

        private void SetSfxVolume(float volumePower)
        {
            // Uses the same conversion as music, applied to the mixer parameter named SfxVolume.
            AudioMixers.MainMixer.SetFloat("SfxVolume",
                SoundUtils.LinearToDecibel(volumePower));
        }

        #region SoundPlay

        /// <summary>
        /// Starts the track only while it is silent, so a repeated call does not restart it.
        /// </summary>
        public void PlayMenuMusic()
        {
            if (!MenuMusic.isPlaying)
                MenuMusic.Play();

            // DOKill stops a running fade, such as a StopMenuMusic fade-out, before its OnComplete
            // can stop the track. SetUpdate(true) lets the fade run while Time.timeScale is 0.
            MenuMusic.DOKill();
            MenuMusic.DOFade(MenuMusicDefaultVolume, 0.4f).SetUpdate(true);
        }

        public void StopMenuMusic()
        {
            MenuMusic.DOKill();
            // Fades to silence over 1.5 seconds and only then stops the source. A play call made
            // within that time kills the tween, so the stop never happens.
            MenuMusic.DOFade(0, 1.5f).SetUpdate(true)
                .OnComplete(() => MenuMusic.Stop());
        }

        /// <summary>
        /// bossType is used only when playBossMusic is true.
        /// </summary>
        public void PlayMusic(bool playBossMusic, EWorldType bossType)
        {
            if (playBossMusic) PlayBossMusic(bossType);
            else PlayLevelMusic();
        }

        /// <summary>
        /// Fades out the level track and every boss track, whether or not each one is playing.
        /// </summary>
        public void StopMusic()
        {
            StopLevelMusic();
            StopAllBosesMusic();
        }

        /// <summary>
        /// The level track used here is LevelMusic2. Like the menu music, it is started only when
        /// silent and is faded up over 0.5 seconds.
        /// </summary>
        public void PlayLevelMusic()
        {
            if (!LevelMusic2.isPlaying)
                LevelMusic2.Play();

            LevelMusic2.DOKill();
            LevelMusic2.DOFade(LevelMusic2DefaultVolume, 0.5f).SetUpdate(true);
        }

        public void StopLevelMusic()
        {
            LevelMusic2.DOKill();
            LevelMusic2.DOFade(0f, 0.5f).SetUpdate(true)
                .OnComplete(() => LevelMusic2.Stop());
        }

        /// <summary>
        /// Unlike the level and menu tracks, Play is called every time. A boss track that is
        /// already playing therefore restarts from its beginning before fading up.
        /// </summary>
        public void PlayBossMusic(EWorldType bossType)
        {
            // A world type outside the four switch cases gives a null source here.
            AudioSource audioSource = GetBossAudioSource(bossType);
            audioSource.Play();

            audioSource.DOKill();
            audioSource.DOFade(GetBossAudioSourceDefaultVolume(bossType), 0.5f).SetUpdate(true);
        }

        public void StopAllBosesMusic()
        {
            // Iterates every EWorldType value, so each value needs a case in GetBossAudioSource.
            foreach (EWorldType boss in System.Enum.GetValues(typeof(EWorldType)))
                StopBossMusic(boss);
        }

        public void StopBossMusic(EWorldType bossType)
        {
            AudioSource source = GetBossAudioSource(bossType);

            source.DOKill();
            // The lambda captures this local source, so each fade's completion stops only its own
            // boss track.
            source.DOFade(0f, 0.5f).SetUpdate(true)
                .OnComplete(() => source.Stop());
        }

        /// <summary>
        /// Maps a world to its boss track. Granny, Puppet, Fish and Hospital each have one, and any
        /// other value returns null.
        /// </summary>
        public AudioSource GetBossAudioSource(EWorldType bossType)
        {
            AudioSource aSource = null;

            switch (bossType)
            {
                case EWorldType.Granny:
                    {
                        aSource = GrannyBossMusic;
                        break;
                    }
                case EWorldType.Puppet:
                    {
                        aSource = PuppetBossMusic;
                        break;
                    }
                case EWorldType.Fish:
                    {
                        aSource = FishBossMusic;
                        break;
                    }
                case EWorldType.Hospital:
                    {
                        aSource = HospitalBossMusic;
                        break;
                    }
            }

            return aSource;
        }

        /// <summary>
        /// Parallels GetBossAudioSource but returns the recorded starting volume, or 0 for a world
        /// without a case. Keep the two switches in step.
        /// </summary>
        public float GetBossAudioSourceDefaultVolume(EWorldType bossType)
        {
            float volume = 0f;

            switch (bossType)
            {
                case EWorldType.Granny:
                    {
                        volume = GrannyBossMusicDefaultVolume;
                        break;
                    }
                case EWorldType.Puppet:
                    {
                        volume = PuppetBossMusicDefaultVolume;
                        break;
                    }
                case EWorldType.Fish:
                    {
                        volume = FishBossMusicDefaultVolume;
                        break;
                    }
                case EWorldType.Hospital:
                    {
                        volume = HospitalBossMusicDefaultVolume;
                        break;
                    }
            }

            return volume;
        }

        #endregion
    }
}
