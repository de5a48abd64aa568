// Stand-in for the Unity engine: sound, renderers, GUI textures and the immediate-mode GUI. There
// is no renderer or sound device: sounds heard print "sound NAME", the GUI records what it draws.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A named placeholder: no samples.</summary>
    public class AudioClip : Object { }

    /// <summary>A named placeholder: no pixels.</summary>
    public class Texture : Object { }

    public class GUIStyle { }

    public class Material
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            Hear(clip, 1);
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1)
        {
            Hear(clip, volumeScale);
        }

        void Hear(AudioClip sound, float volumeScale)
        {
            if (sound != null && volume * volumeScale > 0) Console.WriteLine("sound " + sound.name);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class GUITexture : Component
    {
        public Texture texture;
        public Color color = new Color(1, 1, 1, 1);
        public Rect pixelInset;

        /// <summary>Its rect on the screen, from the bottom left, placed by position and pixelInset.</summary>
        public Rect GetScreenRect() => new Rect(transform.position.x * Screen.width + pixelInset.x,
            transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);

        public bool HitTest(Vector2 screenPosition) => GetScreenRect().Contains(screenPosition);
    }

    public static class GUI
    {
        /// <summary>What the last GUI pass drew, one line each.</summary>
        public static List<string> drawn = new List<string>();
        internal static Vector2? tap;

        public static bool Button(Rect position, Texture image)
        {
            Draw("Button", position, image?.name);
            if (tap is Vector2 point && position.Contains(point))
            {
                tap = null;
                return true;
            }
            return false;
        }

        public static void Box(Rect position, string text) => Draw("Box", position, text);

        public static void Label(Rect position, Texture image) => Draw("Label", position, image?.name);

        public static void Label(Rect position, string text, GUIStyle style = null) => Draw("Label", position, text);

        static void Draw(string control, Rect position, string content)
        {
            drawn.Add(control + " " + position + " " + content);
        }
    }
}
