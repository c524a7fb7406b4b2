/*
 * Builds a pool of AudioSources by cloning a reference source beside it, either on Awake or on
 * request, at most once per component.
 */
using System.Collections.Generic;
using SyroLio.Core;
using UnityEngine;

namespace Courage.Sound.AudioSources
{
    public class SmartAudioSourceController : MonoBehaviour
    {
        public bool InitOnAwake;

        [SerializeField] private AudioSource _audioSourceReference;
        public int AudioSourcesPoolSize;

        public List<AudioSource> PooledAudioSources { get; private set; }

        private bool _initialized;

        private void Awake()
        {
            if(InitOnAwake)
                Initialize();
        }

        public void Initialize()
        {
            if (_initialized)
                return;

            _initialized = true;

            // The reference itself is the first pool member. The rest are copies placed under the
            // reference's parent, with world position kept.
            PooledAudioSources = new List<AudioSource>();
            PooledAudioSources.Add(_audioSourceReference);

            // The number of copies is AudioSourcesPoolSize minus one, but at least one. A size of
            // 4 gives 3 copies and 4 sources in total, while a size of 1 or less still gives 2.
            var realAudioSourcesPoolSize = AudioSourcesPoolSize - 1 <= 0 ? 1 : AudioSourcesPoolSize - 1; 
            
            for (int i = 0; i < realAudioSourcesPoolSize; i++)
            {
                var pooledAudioSource = Instantiate(_audioSourceReference, _audioSourceReference.transform.parent, true);
                PooledAudioSources.Add(pooledAudioSource);
            }
        }
    }
}
