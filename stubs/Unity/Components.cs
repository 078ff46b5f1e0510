// Stands in for the engine's built-in components (renderers, Animator, audio, Camera, Canvas, colliders): plain holders of their values.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] int m_SortingOrder;

        public int sortingOrder
        {
            get => m_SortingOrder;
            set => m_SortingOrder = value;
        }
    }

    public class SpriteRenderer : Renderer
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] Color m_Color = Color.white;

        public Sprite sprite
        {
            get => m_Sprite;
            set => m_Sprite = value;
        }

        public Color color
        {
            get => m_Color;
            set => m_Color = value;
        }
    }

    /// <summary>Remembers triggers and bools; LastTrigger is the stand-in's window for the host.</summary>
    public class Animator : Behaviour
    {
        readonly HashSet<string> triggers = new HashSet<string>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public string LastTrigger { get; private set; }

        public void SetTrigger(string name)
        {
            // Triggers stay set here because nothing consumes them, and any name is accepted. In
            // Unity, a transition that fires on a trigger resets it.
            triggers.Add(name);
            LastTrigger = name;
        }

        public void ResetTrigger(string name) => triggers.Remove(name);

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
    }

    /// <summary>No sound: isPlaying is true from Play until the clip's length has passed in unscaled simulated time, or Stop.</summary>
    public class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] float m_Volume = 1;
        [SerializeField] bool m_PlayOnAwake = true;
        [SerializeField] bool m_Loop;
        double playingUntil = -1;

        public AudioClip clip
        {
            get => m_Clip;
            set => m_Clip = value;
        }

        public float volume
        {
            get => m_Volume;
            set => m_Volume = Mathf.Clamp01(value);
        }

        public bool playOnAwake
        {
            get => m_PlayOnAwake;
            set => m_PlayOnAwake = value;
        }

        public bool loop
        {
            get => m_Loop;
            set => m_Loop = value;
        }

        public bool isPlaying => playingUntil >= 0 && (m_Loop || Engine.unscaledTime < playingUntil);

        public void Play() => PlayDelayed(0);

        public void PlayDelayed(float delay)
        {
            if (m_Clip == null)
                return;
            playingUntil = Engine.unscaledTime + delay + m_Clip.length;
        }

        public void Stop() => playingUntil = -1;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// This divides by the full screen size and ignores the camera's viewport rect, which Unity
        /// takes into account. The two agree only for a camera that fills the screen.
        /// </summary>
        public Vector3 ScreenToViewportPoint(Vector3 position) =>
            new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
    }

    public class Canvas : Behaviour { }

    public class Collider2D : Behaviour { }

    public class PolygonCollider2D : Collider2D { }
}
