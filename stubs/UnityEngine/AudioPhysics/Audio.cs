// Stand-in for Unity's AudioSource, AudioClip and UnityEngine.Audio.AudioMixer (silent playback timed by frames).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        // Stand-in: a blank silent clip; length is settable by prefab data, tests and the host.
        public float length { get; set; } = 1f;

        public bool LoadAudioData()
        {
            return true;
        }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool playOnAwake = true;

        [NonSerialized] private bool _playing;
        [NonSerialized] private float _time;

        public bool isPlaying { get { return _playing; } }

        public float time { get { return _time; } }

        public void Play()
        {
            // Unity refuses to play a disabled source or one without a clip.
            if (clip == null || !isActiveAndEnabled)
                return;
            _playing = true;
            _time = 0f;
        }

        public void Stop()
        {
            _playing = false;
            _time = 0f;
        }

        private void OnEnable()
        {
            if (playOnAwake)
                Play();
        }

        private void OnDisable()
        {
            Stop();
        }

        private void Update()
        {
            if (!_playing)
                return;
            if (clip == null)
            {
                Stop();
                return;
            }
            // Audio runs on real time, not on Time.timeScale.
            _time += Time.unscaledDeltaTime * pitch;
            if (_time < clip.length)
                return;
            if (loop && clip.length > 0f)
                _time %= clip.length;
            else
                Stop();
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> _values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            _values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return _values.TryGetValue(name, out value);
        }
    }
}
