// Stand-in for the Unity engine: rendering, animation, sound and particles are not rebuilt. These
// components and assets only keep what they are told.
namespace UnityEngine
{
    public class Sprite : Object { }

    public class Texture : Object { }

    public class Mesh : Object { }

    public class RuntimeAnimatorController : Object { }

    public class Material : Object
    {
        public Texture mainTexture { get; set; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; }
        /// <summary>
        /// Unity's material getter gives the renderer its own copy and leaves sharedMaterial as the
        /// asset; here both return the same object.
        /// </summary>
        public Material sharedMaterial { get { return material; } }
    }

    public class MeshRenderer : Renderer { }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public sealed class ParticleSystem : Component
    {
        internal int plays;

        public void Play() { plays++; }
    }

    public sealed class Animator : Behaviour
    {
        internal string lastTrigger;
        internal readonly System.Collections.Generic.Dictionary<string, bool> bools = new System.Collections.Generic.Dictionary<string, bool>();

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        /// <summary>
        /// Only the last trigger name is kept, unlike Unity, where a trigger stays set until a
        /// transition consumes it.
        /// </summary>
        public void SetTrigger(string name) { lastTrigger = name; }
        public void SetBool(string name, bool value) { bools[name] = value; }
    }

    public sealed class Animation : Behaviour
    {
        internal string lastClip;
        internal bool playing;

        public bool Play() { playing = true; return true; }
        public bool Play(string animation) { lastClip = animation; playing = true; return true; }
        public void Stop() { playing = false; }
    }

    public sealed class AudioSource : Behaviour
    {
        internal bool playing;

        public void Play() { playing = true; }
        public void Pause() { playing = false; }
        public void Stop() { playing = false; }
    }

    public sealed class Camera : Behaviour
    {
        public Color backgroundColor { get; set; }
    }

    public sealed class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
    }

    public sealed class TextMesh : Component
    {
        public string text { get; set; } = "";
    }
}
