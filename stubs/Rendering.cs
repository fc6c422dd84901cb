// Stand-in for Unity's rendering, animation and audio components. Nothing is drawn and nothing is
// heard: they keep the values that the scripts set, and Engine.Describe lists them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A blank placeholder with a name and a size.</summary>
    public class Sprite : Object
    {
        public Sprite(string name, Vector2 size)
        {
            this.name = name;
            this.size = size;
        }

        public Vector2 size { get; }
    }

    public class Renderer : Component
    {
        public int sortingOrder;
        public string sortingLayerName = "Default";
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        /// <summary>The sprite's size times the object's scale.</summary>
        public Bounds bounds => new Bounds { size = sprite == null ? Vector3.zero : Vector3.Scale(sprite.size, transform.lossyScale) };
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
    }

    public class ParticleRenderer : Renderer
    {
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();

        public void SetInteger(string name, int value) => integers[name] = value;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        float level = 1f;
        public AudioClip clip;
        public bool mute, loop;

        public float volume { get { return level; } set { level = System.Math.Clamp(value, 0f, 1f); } }

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main => Engine.components.OfType<Camera>().FirstOrDefault(c => c.gameObject.Live && c.gameObject.activeInHierarchy && c.CompareTag("MainCamera"));
    }
}
