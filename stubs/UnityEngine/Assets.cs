// Stand-in for the Unity engine's assets and scene components (UnityEngine): text and textures,
// meshes, camera, audio and the animator. Nothing is drawn or played: values are kept so the
// scripts and the host can read them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    public enum TextureFormat { ARGB32 = 5, RGBA32 = 4 }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
        public FilterMode filterMode { get; set; }
        public TextureWrapMode wrapMode { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat format = TextureFormat.RGBA32, bool mipmap = false)
        {
            this.width = width;
            this.height = height;
            name = "";
        }

        /// <summary>A texture read from a PNG file's header (size only).</summary>
        internal static Texture2D FromPng(byte[] png, string name)
        {
            int w = png.Length >= 24 ? (png[16] << 24) | (png[17] << 16) | (png[18] << 8) | png[19] : 1;
            int h = png.Length >= 24 ? (png[20] << 24) | (png[21] << 16) | (png[22] << 8) | png[23] : 1;
            return new Texture2D(w, h) { name = name };
        }

        // Nothing is drawn: the pixels are not kept.
        public void SetPixel(int x, int y, Color color) { }
        public void SetPixels32(Color32[] colors) { }
        public void Apply() { }
    }

    public class Material : Object
    {
        public Texture mainTexture { get; set; }
    }

    public class Mesh : Object
    {
        public Vector2[] uv { get; set; }
        public Color32[] colors32 { get; set; }
    }

    public class Renderer : Component
    {
        public Material material { get; set; } = new Material();
    }

    public class MeshRenderer : Renderer { }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; } = new Mesh();
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor { get; set; }
    }

    public class AudioClip : Object
    {
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool mute { get; set; }
        int m_playFrame = -1;

        /// <summary>Playing from Play until the clip's length has passed (no clip: nothing plays).</summary>
        public bool isPlaying
        {
            get
            {
                if (m_playFrame < 0 || clip == null) return false;
                return clip.frequency <= 0 || (Time.frameCount - m_playFrame) * clip.frequency < clip.samples * 60L;
            }
        }

        public void Play() { m_playFrame = Time.frameCount; }
        public void Stop() { m_playFrame = -1; }
    }

    public struct AnimatorStateInfo
    {
        internal string m_name;
        public bool IsName(string name) { return m_name == name; }
    }

    /// <summary>The cursor animator: a trigger starts a short blink state that ends after a few frames.</summary>
    public class Animator : Behaviour
    {
        public const int BlinkFrames = 8;
        int m_blinkStart = -BlinkFrames;

        public void SetTrigger(string name) { m_blinkStart = Time.frameCount; }

        public bool IsInTransition(int layer) { return false; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
        {
            bool blink = Time.frameCount - m_blinkStart < BlinkFrames;
            return new AnimatorStateInfo { m_name = blink ? "CursorAnimation.CursorBlink" : "CursorAnimation.Idle" };
        }
    }
}
