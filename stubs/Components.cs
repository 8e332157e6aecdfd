// Stand-in for the Unity engine: the built-in components and assets that the scripts touch.
// They hold their state only; nothing is lit, animated, rendered, simulated or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }
    }

    public class AudioClip : Object { }

    public class Material : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        /// <summary>The one-shots played, for the host to read and clear.</summary>
        public readonly List<AudioClip> oneShots = new List<AudioClip>();

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            oneShots.Add(clip);
        }
    }

    public class MeshRenderer : Behaviour
    {
        public Material material;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }
}
