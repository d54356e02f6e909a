// Part of a stand-in for the Unity engine: the parts that would draw or play. Nothing is drawn and
// no sound is played; each keeps its state so that it can be read.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here; Unity returns null for a name it cannot find.
        /// </summary>
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }
    }

    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;

        public Material(Shader shader)
        {
            this.shader = shader;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material mat;

        public Material material
        {
            get { return mat ?? (mat = new Material(Shader.Find("Diffuse"))); }
            set { mat = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        public bool useWorldSpace = true;
        public Vector3[] positions = new Vector3[0];
        public Color startColor = Color.white, endColor = Color.white;

        public void SetVertexCount(int count)
        {
            System.Array.Resize(ref positions, count);
        }

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }

        public void SetColors(Color start, Color end)
        {
            startColor = start;
            endColor = end;
        }
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
        public float startSize = 1;
        public Color startColor = Color.white;
        public float startLifetime = 5;
        public bool isPlaying;
        public float simulated;

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Simulate(float t) { simulated += t; }
    }

    public class Animator : Behaviour
    {
        [System.NonSerialized] public List<string> triggers = new List<string>();

        public void SetTrigger(string name) { triggers.Add(name); }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public float panLevel = 1;
        public bool isPlaying;
        [System.NonSerialized] public List<AudioClip> oneShots = new List<AudioClip>();

        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { oneShots.Add(clip); }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour
    {
    }
}
