// Stand-in for Unity's camera, screen, rendering and sound. Nothing is drawn or heard here: each
// keeps the state the game sets (sprites, flips, sizes, animator parameters, which sources play)
// and computes what the game reads back from it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;

        public static void SetResolution(int newWidth, int newHeight, bool fullscreen)
        {
            width = newWidth;
            height = newHeight;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

        /// <summary>(0, 0) is the bottom left of the view and (1, 1) the top right.</summary>
        public Vector3 ViewportToWorldPoint(Vector3 viewport)
        {
            float halfHeight = orthographicSize, halfWidth = orthographicSize * Screen.width / Screen.height;
            Vector3 p = transform.position;
            return new Vector3(p.x + (viewport.x * 2 - 1) * halfWidth, p.y + (viewport.y * 2 - 1) * halfHeight, p.z + viewport.z);
        }
    }

    /// <summary>A blank placeholder image with a name and a size in world units.</summary>
    public class Sprite : Object
    {
        public readonly Vector2 size;

        public Sprite(string name, Vector2 size)
        {
            this.name = name;
            this.size = size;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public bool flipX;
        public Vector2 size;

        public Bounds bounds => new Bounds(Vector3.Scale(sprite.size, transform.lossyScale));
    }

    public class LineRenderer : Component { }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }

    public enum ParticleSystemStopBehavior { StopEmittingAndClear }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior) => isPlaying = false;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
        readonly HashSet<int> triggers = new HashSet<int>();

        public static int StringToHash(string name)
        {
            unchecked
            {
                int hash = (int)2166136261;
                foreach (char c in name)
                    hash = (hash ^ c) * 16777619;
                return hash;
            }
        }

        public void SetBool(int id, bool value) => bools[id] = value;
        public void SetTrigger(int id) => triggers.Add(id);
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        /// <summary>A silent clip of the given number of samples.</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    /// <summary>
    /// Plays nothing aloud; a source plays from Play until Stop or, when not looping, until its
    /// clip's length has passed.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public float pitch = 1;
        public int priority = 128;
        float playedSeconds;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            playedSeconds = 0;
        }

        public void Stop() => isPlaying = false;

        internal void Advance(float seconds)
        {
            playedSeconds += seconds;
            if (isPlaying && !loop && clip != null && playedSeconds >= clip.length)
                isPlaying = false;
        }
    }

    /// <summary>Editor drawing: nothing to do outside the editor.</summary>
    public static class Gizmos
    {
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}
