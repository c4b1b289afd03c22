// Stand-in for Unity's animation and particles (not Unity): clips are named lengths of frame time
// with events, and keys that show or hide a child; nothing is drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public class AnimationClip : Object
    {
        /// <summary>
        /// Every clip lasts one second here unless length is set; in Unity, length is read-only and
        /// comes from the clip's keys.
        /// </summary>
        public float length = 1;
        internal List<AnimationEvent> events = new List<AnimationEvent>();
        internal List<(float time, string path, bool active)> activeKeys = new List<(float, string, bool)>();

        public void AddEvent(AnimationEvent evt)
        {
            events.Add(evt);
        }

        // Shows or hides the child at the path, as an animated active flag does.
        public void AddActiveKey(float time, string path, bool active)
        {
            activeKeys.Add((time, path, active));
        }
    }

    public class AnimationState
    {
        public float time, speed = 1;
        internal AnimationClip clip;
        internal bool playing;

        public float length
        {
            get { return clip.length; }
        }
    }

    public class Animation : Behaviour
    {
        private Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            // An unknown name throws here, whereas Unity returns null for it.
            get { return _states[name]; }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            _states[newName] = new AnimationState { clip = clip };
        }

        public bool IsPlaying(string name)
        {
            return _states.TryGetValue(name, out var state) && state.playing;
        }

        // Plays from the state's time, stopping the others and rewinding them to their start.
        public bool Play(string animation)
        {
            if (!_states.ContainsKey(animation))
                return false;
            foreach (var pair in _states)
            {
                if (pair.Key != animation && pair.Value.playing)
                {
                    pair.Value.playing = false;
                    pair.Value.time = 0;
                }
            }
            _states[animation].playing = true;
            return true;
        }

        public void CrossFade(string animation)
        {
            // Switches at once with no blend, unlike Unity, which fades over 0.3 seconds by
            // default.
            Play(animation);
        }

        internal override void Step(float deltaTime)
        {
            foreach (var state in _states.Values.Where(s => s.playing).ToList())
            {
                float from = state.time;
                state.time += deltaTime * state.speed;
                foreach (var evt in state.clip.events)
                    if (evt.time >= from && evt.time < state.time)
                        Engine.SendToScripts(gameObject, evt.functionName);
                foreach (var key in state.clip.activeKeys)
                    if (key.time >= from && key.time < state.time)
                        transform.Find(key.path)?.gameObject.SetActive(key.active);
                if (state.time > state.length)
                {
                    state.playing = false;
                    state.time = 0;
                }
            }
        }

        internal override void Cloned()
        {
            _states = _states.ToDictionary(p => p.Key, p => new AnimationState { clip = p.Value.clip, time = p.Value.time, speed = p.Value.speed });
        }

        internal override string Describe()
        {
            var playing = _states.Where(p => p.Value.playing).Select(p => p.Key).FirstOrDefault();
            return playing == null ? null : "<" + playing + ">";
        }
    }

    public class Animator : Behaviour
    {
        private string _state;

        public void Play(string stateName)
        {
            _state = stateName;
        }

        public void CrossFade(string stateName, float normalizedTransitionDuration)
        {
            // The transition duration is ignored here; Unity blends over it.
            _state = stateName;
        }

        internal override string Describe()
        {
            return _state == null ? null : "<" + _state + ">";
        }
    }

    public class ParticleSystem : Component
    {
        public float duration = 1;
        private float _end = -1;

        public bool isPlaying
        {
            get { return Time.time < _end; }
        }

        public void Play()
        {
            _end = Time.time + duration;
        }

        internal override string Describe()
        {
            return isPlaying ? "(playing)" : null;
        }
    }
}
