// Stand-in for Unity's legacy Animation: clips by name whose states run their time in game time; no curves are applied.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        // Unity computes it from the curves; the stand-in has none, so it is set.
        public float length { get; set; }
    }

    public class AnimationState
    {
        readonly AnimationClip clip;
        float at, since, rate = 1f;
        internal bool playing;

        internal AnimationState(AnimationClip clip) { this.clip = clip; }

        public float length => clip.length;

        // Runs at speed while playing; past either end it stops and rewinds (wrap mode Once).
        public float time
        {
            get {
                if (!playing) return at;
                float t = at + (Time.time - since) * rate;
                if (t > length || t < 0) { playing = false; at = 0; return 0; }
                return t;
            }
            set { at = value; since = Time.time; }
        }

        public float speed
        {
            get => rate;
            set { time = time; rate = value; }
        }

        internal bool running { get { _ = time; return playing; } }

        internal void Run(bool on) { at = time; since = Time.time; playing = on; }
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        AnimationClip defaultClip;

        // The default clip, also added under its name.
        public AnimationClip clip
        {
            get => defaultClip;
            set { defaultClip = value; AddClip(value, value.name); }
        }

        public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : null;

        public bool isPlaying
        {
            get { foreach (var p in states) if (p.Value.running) return true; return false; }
        }

        public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState(clip); }

        public bool Play() => defaultClip != null && Play(defaultClip.name);

        public bool Play(string animation)
        {
            if (!states.TryGetValue(animation, out var state)) return false;
            foreach (var p in states) if (p.Value != state && p.Value.running) { p.Value.Run(false); p.Value.time = 0; }
            state.Run(true);
            return true;
        }

        public void Stop()
        {
            foreach (var p in states) { p.Value.Run(false); p.Value.time = 0; }
        }
    }
}
