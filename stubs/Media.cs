// Stand-in for the Unity engine: audio, animation, particles, rendering and the camera, kept as
// plain state that a run can read back.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
    }

    /// <summary>Sounds while a clip that it played lasts; lastPlayed is the clip it played last.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public AudioClip lastPlayed;
        public float pitch = 1f;
        float until;

        public bool isPlaying => isActiveAndEnabled && Time.realtimeSinceStartup < until;
        public void Play() => Sound(clip);
        public void PlayOneShot(AudioClip clip) => Sound(clip);
        public void Pause() => until = 0f;

        void Sound(AudioClip played)
        {
            lastPlayed = played;
            until = Math.Max(until, Time.realtimeSinceStartup + played.length);
        }
    }

    public class AudioListener : Behaviour { }

    public class Animation : Behaviour
    {
        string playing;

        /// <summary>
        /// This always returns true, whereas Unity returns false when the named clip cannot be
        /// played.
        /// </summary>
        public bool Play(string animation)
        {
            playing = animation;
            return true;
        }

        public bool IsPlaying(string name) => playing == name;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission;
        public EmissionModule emission => new EmissionModule(this);

        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }
            public bool enabled { get => system.enableEmission; set => system.enableEmission = value; }
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Sprite : Object { }

    public class Renderer : Component
    {
        public Material material;
        public bool isPartOfStaticBatch;
    }

    public class MeshRenderer : Renderer { }

    public static class StaticBatchingUtility
    {
        /// <summary>Batches the renderers under root.</summary>
        public static void Combine(GameObject staticBatchRoot)
        {
            foreach (var r in staticBatchRoot.Hierarchy().Skip(1).SelectMany(g => g.GetComponents<Renderer>())) r.isPartOfStaticBatch = true;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }
}
