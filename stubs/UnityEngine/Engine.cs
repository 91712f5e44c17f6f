// A plain stand-in of the Unity engine: the types and members that src/ calls, doing their work
// for real in a console, with nothing drawn. Player.cs runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public override string ToString() => FormattableString.Invariant($"({x:0.#}, {y:0.#}, {z:0.#})");
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public override string ToString() => FormattableString.Invariant($"({x:0}, {y:0}, {width:0}, {height:0})");
    }

    public struct Resolution { public int width, height; }

    public class Texture2D { public string name; }

    public class GUISkin { }

    public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

    public enum KeyCode { Space }

    public class GameObject
    {
        public string name;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Player.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
        public Camera camera => gameObject.GetComponent<Camera>();
        public GUIText guiText => gameObject.GetComponent<GUIText>();
    }

    public class Transform : Component
    {
        public Vector3 position { get; set; }
        public Vector3 eulerAngles { get; set; }
    }

    /// <summary>A body of mass 1 with no gravity: a force changes its velocity, the velocity moves it.</summary>
    public class Rigidbody : Component
    {
        public Vector3 centerOfMass { get; set; }
        public Vector3 velocity;

        public void AddForce(float x, float y, float z)
        {
            // The force times the frame's deltaTime goes straight into velocity, as if the mass
            // were 1. Unity's AddForce divides by the body's mass and works over the fixed physics
            // step.
            velocity.x += x * Time.deltaTime;
            velocity.y += y * Time.deltaTime;
            velocity.z += z * Time.deltaTime;
        }

        internal void Move()
        {
            var p = transform.position;
            transform.position = new Vector3(p.x + velocity.x * Time.deltaTime, p.y + velocity.y * Time.deltaTime, p.z + velocity.z * Time.deltaTime);
        }
    }

    public class Camera : Component { public float fieldOfView = 60; }

    public class GUIText : Component { public string text = ""; }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>Runs the routine to its first yield now; Player goes on with it on later frames.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) Player.coroutines.Add(routine);
        }
    }

    public static class Time
    {
        static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Mathf
    {
        public static float Sin(float f) => (float)Math.Sin(f);
    }

    /// <summary>Kept in a plain file of key=value lines in the working folder, so values last between launches.</summary>
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";

        static Dictionary<string, float> Read() => File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => float.Parse(p[1], CultureInfo.InvariantCulture))
            : new Dictionary<string, float>();

        public static float GetFloat(string key) => Read().TryGetValue(key, out var value) ? value : 0;

        public static void SetFloat(string key, float value)
        {
            var prefs = Read();
            // Each changed value is written to the file at once, while Unity keeps values in
            // memory until PlayerPrefs.Save or quitting.
            if (prefs.TryGetValue(key, out var old) && old == value) return;
            prefs[key] = value;
            File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value.ToString("R", CultureInfo.InvariantCulture)));
        }
    }

    public static class QualitySettings
    {
        public static QualityLevel currentLevel = QualityLevel.Good;
    }

    public static class Screen
    {
        /// <summary>
        /// SetResolution changes these at once here, while Unity applies a new resolution only when
        /// the current frame ends.
        /// </summary>
        public static int width { get; private set; } = 1024;
        public static int height { get; private set; } = 768;
        public static bool fullScreen { get; private set; }
        public static bool showCursor = true;
        /// <summary>
        /// Always 1920×1080 in this stub, where Unity reports the display's own resolution.
        /// </summary>
        public static Resolution currentResolution => new Resolution { width = 1920, height = 1080 };

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class Input
    {
        internal static float mouseX, mouseY;
        internal static bool space;
        public static bool anyKeyDown { get; internal set; }
        public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseX : axisName == "Mouse Y" ? mouseY : 0;
        /// <summary>
        /// Both ignore the key and read the one space flag, which is true only in the frame of a
        /// typed space. Unity's GetKey stays true for as long as the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) => space;
        public static bool GetKeyDown(KeyCode key) => space;
    }

    public static class Application
    {
        public static void Quit()
        {
            if (!Player.quit) Console.WriteLine("quit");
            Player.quit = true;
        }

        public static void OpenURL(string url) => Console.WriteLine("open URL " + url);

        public static void LoadLevel(string name) => Player.nextScene = name;
    }

    /// <summary>Draws nothing: records what the frame drew, one line an item, for the player to print.</summary>
    public static class GUI
    {
        public delegate void WindowFunction(int id);
        public static GUISkin skin;
        public static readonly List<string> drawn = new List<string>();
        internal static string clicked;

        public static void Label(Rect position, string text) => drawn.Add($"label \"{text}\" {position}");

        public static void DrawTexture(Rect position, Texture2D image) => drawn.Add($"texture {image?.name} {position}");

        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            drawn.Add($"window \"{text}\" {clientRect}");
            func(id);
            return clientRect;
        }

        public static bool Button(Rect position, string text)
        {
            drawn.Add($"button \"{text}\" {position}");
            if (clicked != text) return false;
            clicked = null;
            return true;
        }
    }

    /// <summary>A real HTTP GET of the URL (standard proxy settings honoured); a coroutine that yields it waits until it is done.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task request;
        public string text = "";
        public string error = "";
        public Texture2D texture;
        public bool isDone => request.IsCompleted;

        public WWW(string url) => request = Get(url);

        async Task Get(string url)
        {
            try
            {
                var response = await client.GetAsync(url);
                response.EnsureSuccessStatusCode();
                text = await response.Content.ReadAsStringAsync();
                texture = new Texture2D { name = Path.GetFileName(new Uri(url).AbsolutePath) };
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }
    }
}
