// Stand-in for the Unity 4 engine (UnityEngine): audio, animation, renderers, text, cameras,
// lights and particles. They only hold their state (no sound, no drawing) so a test can read it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class Sprite : Object { }

    public class RuntimeAnimatorController : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class AudioSource : Behaviour
    {
        internal AudioClip m_lastOneShot;
        internal bool m_playing;

        public AudioClip clip;
        public bool loop;
        public float volume = 1f;

        /// <summary>
        /// Stays true from Play until Stop; in Unity it turns false once a non-looping clip ends.
        /// </summary>
        public bool isPlaying { get { return m_playing && clip != null; } }

        public void Play() { m_playing = true; }
        public void Stop() { m_playing = false; }
        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
        public void PlayOneShot(AudioClip clip, float volumeScale) { m_lastOneShot = clip; }
    }

    public class Animator : Behaviour
    {
        internal Dictionary<string, object> m_parameters = new Dictionary<string, object>();
        internal HashSet<string> m_triggers = new HashSet<string>();

        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;

        public void SetBool(string name, bool value) { m_parameters[name] = value; }
        public void SetFloat(string name, float value) { m_parameters[name] = value; }
        public void SetInteger(string name, int value) { m_parameters[name] = value; }
        /// <summary>
        /// The trigger stays set until ResetTrigger; Unity clears it when a transition uses it.
        /// </summary>
        public void SetTrigger(string name) { m_triggers.Add(name); }
        public void ResetTrigger(string name) { m_triggers.Remove(name); }
    }

    public class Animation : Behaviour
    {
        internal string m_playing;

        /// <summary>
        /// Always true; Unity returns false when no animation has that name.
        /// </summary>
        public bool Play(string animation) { m_playing = animation; return true; }
    }

    public class Renderer : Component
    {
        Material m_material;

        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;

        public Material material
        {
            get { return m_material ?? (m_material = new Material()); }
            set { m_material = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class MeshRenderer : Renderer { }

    public class ParticleRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        // Unity's default orthographic camera for a 16:9 screen.
        internal float m_size = 5f;

        public Rect rect = new Rect(0f, 0f, 1f, 1f);

        // The first enabled camera tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (GameObject go in World.s_objects.ToArray())
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled && go.tag == "MainCamera" && go.activeInHierarchy) return c;
                }
                return null;
            }
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float aspect = 16f / 9f * (rect.width / rect.height);
            Vector3 p = transform.position;
            return new Vector3(p.x + (v.x - 0.5f) * 2f * m_size * aspect, p.y + (v.y - 0.5f) * 2f * m_size, p.z + v.z);
        }
    }

    public class Light : Behaviour
    {
        public float spotAngle = 30f;
    }

    public class ParticleEmitter : Component
    {
        internal int m_emitted;

        public bool emit = true;
        public float minEmission;
        public float maxEmission;
        public float minEnergy;
        public float maxEnergy;

        /// <summary>
        /// Adds the mean, so min 10 and max 20 add 15; Unity emits a random count between the two.
        /// </summary>
        public void Emit() { m_emitted += (int)((minEmission + maxEmission) / 2f); }
    }

    public class ParticleSystem : Component
    {
        internal bool m_playing;

        public float startSpeed = 5f;

        public void Play() { m_playing = true; }
        public void Stop() { m_playing = false; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Collider : Component { }

    public class AnchoredJoint2D : Behaviour
    {
        public Vector2 connectedAnchor;
    }

    public class SliderJoint2D : AnchoredJoint2D
    {
        public float angle;
    }
}
