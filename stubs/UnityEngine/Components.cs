// Stand-in for Unity's built-in components and assets (UnityEngine, UnityEngine.UI): materials and
// renderers, the skybox, animators, audio, colliders, and the UI's Text, Image and Button.
// Nothing is drawn or heard: a sound played is logged.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color;
        public Material() { }
        public Material(Material source) { name = source.name; color = source.color; }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        bool own;

        // EACH RENDERER GETS ITS OWN COPY OF ITS MATERIAL ON FIRST READ
        public Material material
        {
            get
            {
                if (!own) { sharedMaterial = new Material(sharedMaterial); own = true; }
                return sharedMaterial;
            }
            set { sharedMaterial = value; own = true; }
        }
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1, pitch = 1;
        public void PlayOneShot(AudioClip clip) { if (enabled) Debug.Log("sound " + clip.name); }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Button : Behaviour { }
}
