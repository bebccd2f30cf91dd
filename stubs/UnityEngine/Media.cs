// Stand-in for the Unity engine (UnityEngine), not the engine: sprites, textures, renderers, text,
// UI images and sound, as plain holders; missing art is a blank placeholder.
using System;

namespace UnityEngine
{
    public class Texture2D : Object
    {
        public int width { get; }
        public int height { get; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Bounds bounds { get; private set; }

        /// <summary>A sprite of the rect of that texture, at 100 pixels a unit.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { name = texture.name, bounds = new Bounds(Vector3.zero, new Vector3(rect.width / 100, rect.height / 100, 0)) };
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class AudioClip : Object
    {
        public float length = 0.5f;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        bool playing;
        double oneShotEnd;

        /// <summary>True while Play runs or a one-shot's clip lasts.</summary>
        public bool isPlaying => playing || PlayerLoop.unscaledTime < oneShotEnd;
        public bool isPlayingClip => playing;

        public void Play() => playing = true;

        public void Stop()
        {
            playing = false;
            oneShotEnd = 0;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Console.WriteLine("[sound] " + clip.name);
            oneShotEnd = PlayerLoop.unscaledTime + clip.length;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Text : Component
    {
        public string text = "";
    }
}
