// A plain stand-in of the Unity engine's player: loads the scenes, runs the scripts' frames at about
// 50 a second, prints what is on screen once a second of game time and takes typed input.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;

namespace UnityEngine
{
    public static class Player
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly ConcurrentQueue<string> events = new ConcurrentQueue<string>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<IEnumerator> coroutines = new List<IEnumerator>();
        internal static string nextScene;
        public static string scene;
        public static bool quit;

        /// <summary>Registers a scene under its name: build makes its objects.</summary>
        public static void Add(string name, Action build) => scenes[name] = build;

        /// <summary>Starts the game afresh on the named scene, at time 0 with no input waiting.</summary>
        public static void Begin(string name)
        {
            Time.time = 0;
            quit = false;
            events.Clear();
            Load(name);
        }

        static void Load(string name)
        {
            objects.Clear();
            coroutines.Clear();
            nextScene = null;
            scene = name;
            Console.WriteLine("scene " + name);
            scenes[name]();
        }

        /// <summary>Queues a typed line; it is one event on the next frame.</summary>
        public static void Send(string line)
        {
            if (line.Trim() != "") events.Enqueue(line.Trim());
        }

        /// <summary>Runs the game until Application.Quit, reading events from standard input.</summary>
        public static void Run(string firstScene)
        {
            Begin(firstScene);
            new Thread(() => { string line; while ((line = Console.ReadLine()) != null) Send(line); }) { IsBackground = true }.Start();
            var last = Time.realtimeSinceStartup;
            var shown = 0;
            while (!quit)
            {
                Thread.Sleep(20);
                var now = Time.realtimeSinceStartup;
                Frame(now - last);
                last = now;
                if (Time.time >= shown + 1 && !quit)
                {
                    shown = (int)Time.time;
                    Print();
                }
            }
        }

        /// <summary>One frame of the given length: Start, the input event, FixedUpdate, physics, Update, coroutines, OnGUI, then a scene load.</summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            var running = coroutines.ToList();
            var behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (var b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                // Only Start is called, for each new behaviour at the top of a frame. Unity also
                // calls Awake and OnEnable, which this player never does.
                Call(b, "Start");
            }
            Input.mouseX = Input.mouseY = 0;
            Input.space = Input.anyKeyDown = false;
            // A plain click calls OnMouseDown on every behaviour, while Unity calls it only for
            // the collider under the pointer.
            if (events.TryDequeue(out var e))
            {
                var words = e.Split(' ');
                if (words[0] == "mouse")
                {
                    float.TryParse(words.ElementAtOrDefault(1), NumberStyles.Float, CultureInfo.InvariantCulture, out Input.mouseX);
                    float.TryParse(words.ElementAtOrDefault(2), NumberStyles.Float, CultureInfo.InvariantCulture, out Input.mouseY);
                }
                else if (e == "click") behaviours.ForEach(b => Call(b, "OnMouseDown"));
                else if (words[0] == "click") GUI.clicked = e.Substring(6);
                else if (e == "blur") behaviours.ForEach(b => Call(b, "OnApplicationFocus", false));
                else
                {
                    Input.anyKeyDown = true;
                    Input.space = e == "space";
                }
            }
            // FixedUpdate runs once a frame with the frame's deltaTime. Unity runs it on a fixed
            // timestep, zero or several times a frame.
            behaviours.ForEach(b => Call(b, "FixedUpdate"));
            foreach (var o in objects) o.GetComponent<Rigidbody>()?.Move();
            behaviours.ForEach(b => Call(b, "Update"));
            foreach (var routine in running)
                if (!(routine.Current is WWW www && !www.isDone) && !routine.MoveNext()) coroutines.Remove(routine);
            GUI.drawn.Clear();
            // OnGUI runs once a frame here, while Unity calls it once for each GUI event, layout
            // and repaint among them.
            behaviours.ForEach(b => Call(b, "OnGUI"));
            GUI.clicked = null;
            Time.time += deltaTime;
            if (nextScene != null) Load(nextScene);
        }

        static void Call(MonoBehaviour behaviour, string message, params object[] args)
        {
            var method = behaviour.GetType().GetMethod(message, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            try { method?.Invoke(behaviour, args); }
            catch (System.Reflection.TargetInvocationException ex) { Console.Error.WriteLine(behaviour.GetType().Name + "." + message + ": " + ex.InnerException); }
        }

        static void Print()
        {
            Console.WriteLine(FormattableString.Invariant($"--- {Time.time:0.0} s, scene {scene}, screen {Screen.width}x{Screen.height}, full screen {Screen.fullScreen}, cursor {Screen.showCursor}, quality {QualitySettings.currentLevel}"));
            GUI.drawn.ForEach(Console.WriteLine);
            foreach (var o in objects)
            {
                var line = $"{o.name}: position {o.transform.position}, rotation {o.transform.eulerAngles}";
                if (o.GetComponent<Camera>() is Camera c) line += FormattableString.Invariant($", field of view {c.fieldOfView:0.00}");
                if (o.GetComponent<GUIText>() is GUIText t) line += $", text \"{t.text}\"";
                Console.WriteLine(line);
            }
        }
    }
}
