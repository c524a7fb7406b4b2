/*
 * Asset holding the main AudioMixer and the name of its exposed music volume parameter.
 */
using UnityEngine;
using UnityEngine.Audio;

#pragma warning disable 649

namespace Courage.Sound.SoundManagers.GlobalSoundManager
{
    public class AudioMixersHolder : ScriptableObject
    {
        public const string kMainMixerMusicVolumeParam = "MusicVolume";

        public AudioMixer MainMixer;
    }
}
