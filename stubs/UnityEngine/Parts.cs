// Stand-in for the Unity engine: plain 2D bodies and trigger boxes, the animator and the audio source.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RigidbodyType2D
    {
        Dynamic,
        Static
    }

    [Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezePosition = 3,
        FreezeRotation = 4
    }

    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    /// <summary>Keeps its state; nothing moves by itself.</summary>
    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType { get; set; }
        public RigidbodyConstraints2D constraints { get; set; }
        public Vector2 velocity { get; set; }

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            if (bodyType == RigidbodyType2D.Dynamic) velocity += mode == ForceMode2D.Impulse ? force : force * Time.deltaTime;
        }
    }

    /// <summary>A box around the object's position; a trigger tells of bodies coming into it and leaving it.</summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        internal bool Contains(Vector3 point)
        {
            Vector3 centre = transform.position + (Vector3)offset;
            return Math.Abs(point.x - centre.x) <= size.x / 2 && Math.Abs(point.y - centre.y) <= size.y / 2;
        }
    }

    public struct AnimatorStateInfo
    {
        internal string state;

        /// <summary>Time in the state over its length.</summary>
        public float normalizedTime { get; internal set; }

        public bool IsName(string name) => state == name;
    }

    /// <summary>Plays named states, each 1 s long unless the scene sets another, and runs the action the scene hangs on a state's end.</summary>
    public class Animator : Behaviour, IFrameTick
    {
        readonly Dictionary<string, float> lengths = new Dictionary<string, float>();
        readonly Dictionary<string, Action> endings = new Dictionary<string, Action>();
        string state;
        float time;

        internal string currentState => state;

        /// <summary>The scene's part: a state's length and what happens when it ends (animation events, animated fields).</summary>
        public void SetState(string name, float length, Action onEnd = null)
        {
            lengths[name] = length;
            if (onEnd != null) endings[name] = onEnd;
        }

        public void Play(string stateName)
        {
            state = stateName;
            time = 0;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo { state = state, normalizedTime = state == null ? 0 : time / Length(state) };

        float Length(string name) => lengths.TryGetValue(name, out float length) ? length : 1f;

        void IFrameTick.Tick()
        {
            if (state == null) return;
            float before = time;
            time += Time.deltaTime;
            if (before < Length(state) && time >= Length(state) && endings.TryGetValue(state, out Action onEnd)) Engine.Safely(onEnd);
        }
    }

    /// <summary>A non-looping sound stops when its clip's length has passed.</summary>
    public class AudioSource : Behaviour, IFrameTick
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }
        float played;

        public void Play()
        {
            isPlaying = true;
            played = 0;
        }

        public void Stop() => isPlaying = false;

        void IFrameTick.Tick()
        {
            played += Engine.FrameSeconds;
            if (isPlaying && !loop && clip != null && played >= clip.length) isPlaying = false;
        }
    }
}

namespace UnityEngine.Audio
{
    /// <summary>Only makes the namespace that the scripts name exist.</summary>
    internal static class AudioNamespace { }
}
