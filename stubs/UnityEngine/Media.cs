// A stand-in for the Unity engine, which these machines lack: sound and drawing hold their values; nothing is heard or drawn.
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text;
        public Color color = Color.white;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public static class AudioListener
    {
        public static float volume = 1;
        public static bool pause;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        /// <summary>What plays now, and until when.</summary>
        public AudioClip playing;
        float m_end;

        public bool isPlaying { get { return playing != null && Time.time < m_end; } }

        public void Play() { PlayOneShot(clip); }

        public void PlayOneShot(AudioClip c)
        {
            playing = c;
            m_end = Time.time + c.length / pitch;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color = Color.white;
    }

    public class Text : Component
    {
        public string text;
        public Color color = Color.white;
    }
}
