// Stand-in for Unity's legacy Animation (AnimationState, AnimationClip, WrapMode), Animator, StateMachineBehaviour and ParticleSystem.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Loop = 2
    }

    public class AnimationClip : Object
    {
        public float length { get; set; } = 1f;
    }

    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public float speed = 1f;
        public float time;
        public float weight;
        public bool enabled;
        public WrapMode wrapMode;
        internal float fadeTo, fadeSpeed;

        public float length { get { return clip.length; } }

        internal void Stop()
        {
            enabled = false;
            time = 0f;
            fadeSpeed = 0f;
        }
    }

    public class Animation : Behaviour, IEnumerable
    {
        public AnimationClip clip;
        public List<AnimationClip> clips = new List<AnimationClip>();
        public bool playAutomatically = true;
        [NonSerialized] List<AnimationState> _states;

        List<AnimationState> States
        {
            get
            {
                if (_states == null)
                {
                    _states = new List<AnimationState>();
                    foreach (var c in clips) StateOf(c);
                    StateOf(clip);
                }
                return _states;
            }
        }

        AnimationState StateOf(AnimationClip c)
        {
            if (c == null) return null;
            var s = States.Find(x => x.clip == c);
            if (s == null) States.Add(s = new AnimationState { name = c.name, clip = c });
            return s;
        }

        public AnimationState this[string name] { get { return States.Find(s => s.name == name); } }

        public IEnumerator GetEnumerator() { return States.GetEnumerator(); }

        public bool isPlaying { get { return States.Exists(s => s.enabled); } }

        public bool IsPlaying(string name)
        {
            var s = this[name];
            return s != null && s.enabled;
        }

        public bool Play()
        {
            var s = StateOf(clip);
            return s != null && Play(s.name);
        }

        public bool Play(string animation)
        {
            var target = this[animation];
            if (target == null)
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            foreach (var s in States)
            {
                if (s != target) s.Stop();
            }
            target.enabled = true;
            target.weight = 1f;
            target.fadeSpeed = 0f;
            return true;
        }

        public void CrossFade(string animation, float fadeLength = 0.3f)
        {
            var target = this[animation];
            if (target == null || fadeLength <= 0f)
            {
                Play(animation);
                return;
            }
            foreach (var s in States)
            {
                if (s.enabled)
                {
                    s.fadeTo = s == target ? 1f : 0f;
                    s.fadeSpeed = 1f / fadeLength;
                }
            }
            if (!target.enabled)
            {
                target.enabled = true;
                target.weight = 0f;
                target.fadeTo = 1f;
                target.fadeSpeed = 1f / fadeLength;
            }
        }

        public void Stop()
        {
            foreach (var s in States) s.Stop();
        }

        void Start()
        {
            if (playAutomatically && clip != null) Play();
        }

        /// <summary>
        /// Only each state's time and weight advance here and no clip curves are applied to any
        /// transform, while Unity samples the playing clips onto the object each frame.
        /// </summary>
        void Update()
        {
            float dt = Time.deltaTime;
            foreach (var s in States)
            {
                if (!s.enabled) continue;
                s.time += dt * s.speed;
                if (s.fadeSpeed > 0f)
                {
                    s.weight = Mathf.MoveTowards(s.weight, s.fadeTo, s.fadeSpeed * dt);
                    if (s.weight == s.fadeTo)
                    {
                        s.fadeSpeed = 0f;
                        if (s.fadeTo == 0f) s.Stop();
                    }
                }
                // Default is treated like Once here, stopping at the clip's end, while Unity's
                // Default takes the wrap mode set on the clip or the Animation.
                if (s.wrapMode != WrapMode.Loop && s.time >= s.length) s.Stop();
            }
        }
    }

    public struct AnimatorStateInfo
    {
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        public float speed { get; set; } = 1f;
        // Stand-in: the behaviours on the controller's default state, cloned per animator like Unity does.
        public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        [NonSerialized] Dictionary<string, float> _floats = new Dictionary<string, float>();
        [NonSerialized] Dictionary<string, bool> _bools = new Dictionary<string, bool>();
        [NonSerialized] HashSet<string> _triggers = new HashSet<string>();
        [NonSerialized] bool _entered;

        public void SetTrigger(string name) { _triggers.Add(name); }
        public void SetBool(string name, bool value) { _bools[name] = value; }
        public void SetFloat(string name, float value) { _floats[name] = value; }
        public float GetFloat(string name) { _floats.TryGetValue(name, out float v); return v; }

        // Obsolete Unity call that stops playback; nothing plays in the stand-in.
        public void Stop() { }

        public T GetBehaviour<T>() where T : StateMachineBehaviour
        {
            foreach (var b in behaviours)
            {
                if (b is T t) return t;
            }
            return null;
        }

        void Awake()
        {
            for (int i = 0; i < behaviours.Count; i++) behaviours[i] = Instantiate(behaviours[i]);
        }

        void OnDisable() { _entered = false; }

        /// <summary>
        /// Parameters set above never drive transitions and triggers are never consumed; the only
        /// state event is one OnStateEnter per enable, on layer 0 with an empty state info, whereas
        /// Unity calls it on every entry into a state.
        /// </summary>
        void Update()
        {
            if (_entered) return;
            _entered = true;
            foreach (var b in behaviours) b.OnStateEnter(this, new AnimatorStateInfo(), 0);
        }
    }

    public sealed class ParticleSystem : Component
    {
        public bool playOnAwake = true;
        [NonSerialized] bool _playing;

        public bool isPlaying { get { return _playing; } }
        /// <summary>
        /// Only sets the flag here; no particles are emitted or simulated, unlike Unity.
        /// </summary>
        public void Play() { _playing = true; }
        public void Stop() { _playing = false; }

        void Awake()
        {
            if (playOnAwake) Play();
        }
    }
}
