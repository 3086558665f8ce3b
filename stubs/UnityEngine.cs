// Stand-in for the Unity engine: objects and components, time, the frame loop, maths, the immediate-mode GUI
// (no renderer: it records what each frame draws) and audio (no device: it records what is played).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static T FindAnyObjectByType<T>() where T : Object
        {
            // Only components added through AddComponent since the last Engine.Reset are searched;
            // Unity also searches other loaded objects and skips inactive ones.
            foreach (Component c in Engine.Live)
                if (c is T found) return found;
            return null;
        }
    }

    public class GameObject : Object
    {
        private readonly List<Component> _components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        // Like the engine, sends Awake as soon as the component is added.
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            _components.Add(c);
            Engine.Live.Add(c);
            // Only Awake is sent here; Unity also sends OnEnable at once and Start before the
            // first Update, which this stub never sends.
            if (c is MonoBehaviour) Engine.Send(c, "Awake");
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in _components)
                if (c is T found) return found;
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
    }

    /// <summary>
    /// The engine's side, which has no counterpart in its API: the live components and the frame loop.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<Component> Live = new List<Component>();

        /// <summary>
        /// One frame: advances Time by deltaTime, then sends Update, then OnGUI, to every live MonoBehaviour.
        /// </summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.elapsed += deltaTime;
            List<Component> all = Live.FindAll(c => c is MonoBehaviour);
            foreach (Component c in all) Send(c, "Update");
            GUI.Drawn.Clear();
            // OnGUI is sent once a frame here; Unity sends it once per GUI event, at least for
            // layout and repaint.
            foreach (Component c in all) Send(c, "OnGUI");
        }

        /// <summary>
        /// Forgets every live object and starts time again at 0.
        /// </summary>
        public static void Reset()
        {
            Live.Clear();
            Time.elapsed = 0;
            Time.deltaTime = 0f;
            GUI.Drawn.Clear();
            GUI.color = Color.white;
        }

        internal static void Send(Component target, string message)
        {
            MethodInfo m = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m != null) m.Invoke(target, null);
        }
    }

    public static class Time
    {
        internal static double elapsed;

        public static float time => (float)elapsed;
        public static float deltaTime { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 1920 by 1080 here; Unity reports the real window size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;

        public static float Max(float a, float b) => Math.Max(a, b);
        public static float Min(float a, float b) => Math.Min(a, b);
        public static float Abs(float f) => Math.Abs(f);
        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
        public static float Clamp01(float value) => value < 0f ? 0f : value > 1f ? 1f : value;
        public static int FloorToInt(float f) => (int)Math.Floor(f);
        public static int RoundToInt(float f) => (int)Math.Round(f);

        public static float SmoothStep(float from, float to, float t)
        {
            t = Clamp01(t);
            t = -2f * t * t * t + 3f * t * t;
            return to * t + from * (1f - t);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1f, 1f, 1f, 1f);
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public float yMax => y + height;
    }

    public enum TextAnchor { MiddleCenter }

    public enum FontStyle { Normal }

    public class Font : Object
    {
        public string[] fontNames;
        public int fontSize;

        public static Font CreateDynamicFontFromOSFont(string[] fontNames, int size)
        {
            return new Font { name = fontNames[0], fontNames = fontNames, fontSize = size };
        }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        private readonly Color[] _pixels;
        private readonly int _width;

        public Texture2D(int width, int height)
        {
            _width = width;
            _pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color) => _pixels[y * _width + x] = color;

        /// <summary>
        /// Apply does nothing here; in Unity it uploads the set pixels to the graphics card.
        /// </summary>
        public void Apply()
        {
        }
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public Font font;
        public TextAnchor alignment;
        public int fontSize;
        public FontStyle fontStyle;
        public bool wordWrap;
        public GUIStyleState normal = new GUIStyleState();

        public GUIStyle()
        {
        }

        public GUIStyle(GUIStyle other)
        {
            font = other.font;
            alignment = other.alignment;
            fontSize = other.fontSize;
            fontStyle = other.fontStyle;
            wordWrap = other.wordWrap;
            normal.textColor = other.normal.textColor;
        }
    }

    public class GUISkin
    {
        public GUIStyle label = new GUIStyle { font = new Font { name = "Arial", fontNames = new[] { "Arial" }, fontSize = 13 } };
    }

    /// <summary>
    /// No renderer: each frame's draws are kept in Drawn, with the GUI.color they were made with.
    /// </summary>
    public static class GUI
    {
        public class Draw
        {
            public Rect position;
            public Color color;
            public Texture texture;
            public string text;
            public Color textColor;
            public Font font;
        }

        public static readonly List<Draw> Drawn = new List<Draw>();
        public static GUISkin skin { get; } = new GUISkin();
        public static Color color = Color.white;

        public static void DrawTexture(Rect position, Texture image)
        {
            Drawn.Add(new Draw { position = position, color = color, texture = image });
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Drawn.Add(new Draw { position = position, color = color, text = text, textColor = style.normal.textColor, font = style.font });
        }
    }

    public class AudioClip : Object
    {
        private float[] _data;

        public int samples => _data.Length;
        public int channels { get; private set; }
        public int frequency { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            // The stream argument is ignored here.
            return new AudioClip { name = name, _data = new float[lengthSamples * channels], channels = channels, frequency = frequency };
        }

        public bool SetData(float[] data, int offsetSamples)
        {
            Array.Copy(data, 0, _data, offsetSamples, Math.Min(data.Length, _data.Length - offsetSamples));
            return true;
        }

        public bool GetData(float[] data, int offsetSamples)
        {
            Array.Copy(_data, offsetSamples, data, 0, Math.Min(data.Length, _data.Length - offsetSamples));
            return true;
        }
    }

    /// <summary>
    /// No audio device: each PlayOneShot is kept in Played and printed.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public class Play
        {
            public AudioClip clip;
            public float volume;
            public float pitch;
        }

        public readonly List<Play> Played = new List<Play>();
        public bool playOnAwake;
        public bool loop;
        public float spatialBlend;
        public float volume;
        public float pitch;

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            // The recorded volume is volumeScale alone; Unity plays the clip at volumeScale times
            // the source's volume.
            Played.Add(new Play { clip = clip, volume = volumeScale, pitch = pitch });
            Console.WriteLine($"[Sound] {clip.name} at volume {volumeScale:0.##}, pitch {pitch:0.00}");
        }
    }
}
