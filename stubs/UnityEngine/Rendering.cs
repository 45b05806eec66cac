// Stand-in for Unity's rendering, audio and legacy GUI element types (UnityEngine); not Unity.
// Nothing is drawn or heard: components keep the values set on them, sounds and animations only track time.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum LightShadows { None, Hard }

    public class Light : Behaviour
    {
        public float intensity = 1f;
        public LightShadows shadows;
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor;
    }

    public static class RenderSettings
    {
        public static Color fogColor;
        public static float fogDensity;

        static RenderSettings()
        {
            Engine.OnReset += Reset;
            Reset();
        }

        static void Reset()
        {
            fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
            fogDensity = 0.01f;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        // Host: a silent clip, e.g. AudioClip.Create("horn", 44100, 1, 44100, false) lasts 1 s.
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f, minDistance = 1f;
        float endTime = -1f;

        // Playing lasts the clip's length in scaled time.
        public bool isPlaying => isActiveAndEnabled && Time.time < endTime;

        public void Play()
        {
            if (clip == null || !isActiveAndEnabled)
            {
                return;
            }
            endTime = Time.time + clip.length;
        }

        public void PlayOneShot(AudioClip shot, float volumeScale)
        {
            if (shot != null && isActiveAndEnabled)
            {
                endTime = System.Math.Max(endTime, Time.time + shot.length);
            }
        }

        public void Stop()
        {
            endTime = -1f;
        }
    }

    public class AnimationClip : Object
    {
        // Host sets the length (seconds) when building a clip.
        public float length;
    }

    public class Animation : Behaviour
    {
        Dictionary<string, AnimationClip> states = new Dictionary<string, AnimationClip>();
        string current;

        // Host/tests: the name of the state last started by Play.
        public string HostLastPlayed => current;

        public void AddClip(AnimationClip clip, string newName) => states[newName] = clip;

        public bool Play(string animation)
        {
            if (!states.TryGetValue(animation, out AnimationClip c))
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            current = animation;
            return true;
        }

        internal override void OnCloned()
        {
            base.OnCloned();
            states = new Dictionary<string, AnimationClip>(states);
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        // Host: new Material("Body") makes a material with that name.
        public Material(string name)
        {
            // Unity's Material(string) reads the string as shader source; this stub only takes it
            // as the material's name and starts with no colors.
            this.name = name;
        }

        public Material(Material source)
        {
            name = source.name;
            colors = new Dictionary<string, Color>(source.colors);
        }

        public Color color
        {
            get => GetColor("_Color");
            set => SetColor("_Color", value);
        }

        public void SetColor(string property, Color value) => colors[property] = value;

        public Color GetColor(string property) => colors.TryGetValue(property, out Color c) ? c : default;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material[] shared = new Material[0];
        bool instanced;

        // Host sets these when building; scripts read the per-renderer copies through material(s).
        public Material[] sharedMaterials
        {
            set
            {
                shared = (Material[])value.Clone();
                instanced = false;
            }
        }

        // Like Unity, the first access gives this renderer its own copies named "... (Instance)".
        public Material[] materials
        {
            get
            {
                if (!instanced)
                {
                    for (int i = 0; i < shared.Length; i++)
                    {
                        shared[i] = new Material(shared[i]) { name = shared[i].name + " (Instance)" };
                    }
                    instanced = true;
                }
                return (Material[])shared.Clone();
            }
        }

        public Material material
        {
            get => materials.Length > 0 ? shared[0] : null;
            set
            {
                sharedMaterials = new[] { value };
                instanced = true;
            }
        }

        internal override void OnCloned()
        {
            base.OnCloned();
            shared = (Material[])shared.Clone();
            instanced = false;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TrailRenderer : Renderer
    {
    }

    public class ParticleSystem : Component
    {
        public float startSpeed = 5f;

        /// <summary>
        /// Emit does nothing in this stub, while Unity's Emit spawns count particles at once.
        /// </summary>
        public void Emit(int count) { }
    }

    public class Projector : Behaviour
    {
        public Material material;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Canvas : Behaviour
    {
    }

    public class GUIText : Behaviour
    {
    }

    public class GUITexture : Behaviour
    {
        public Rect pixelInset;

        public bool HitTest(Vector3 screenPosition) => pixelInset.Contains(screenPosition);
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, name = texture == null ? "" : texture.name };
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; set; }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
    }
}
