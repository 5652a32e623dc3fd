// Stand-in for the Unity engine's host loop and its static services (Time, Input, GUI,
// PlayerPrefs, Application): it runs the scene built in code at a fixed 0.02 s step, driven by
// commands read a line at a time, and prints what the player would see.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static List<(IEnumerator routine, int frame)> waiting = new List<(IEnumerator, int)>();
        internal static bool loaded;

        /// <summary>
        /// Runs the scene built so far: Awake, Start, then the commands (hold NAME, release NAME,
        /// wait S, click LABEL, type X Y TEXT, show), then on until a scene loads, 60 s at most.
        /// </summary>
        public static void Run(TextReader commands)
        {
            try
            {
                PlayerPrefs.Load();
                Each(GameObject.scene, "Awake");
                Each(GameObject.scene, "Start");
                for (string line; !loaded && (line = commands.ReadLine()) != null;) Command(line.Trim());
                Frames(60);
            }
            finally
            {
                GameObject.scene.Clear();
                waiting.Clear();
                Input.held.Clear();
                GUI.Clear();
                loaded = false;
                Time.frame = 0;
                Time.timeScale = 1;
            }
        }

        static void Command(string line)
        {
            string[] words = line.Split(' ', 2);
            string rest = words.Length > 1 ? words[1] : "";
            switch (words[0])
            {
                case "hold": Input.held.TryAdd(rest, Time.frame + 1); break;
                case "release": Input.held.Remove(rest); break;
                case "wait": Frames(float.Parse(rest, CultureInfo.InvariantCulture)); break;
                case "click": GUI.click = rest; break;
                case "type":
                    string[] field = rest.Split(' ', 3);
                    GUI.typed[(float.Parse(field[0]), float.Parse(field[1]))] = field.Length > 2 ? field[2] : "";
                    break;
                case "show": Show(); break;
                case "": break;
                default: Console.WriteLine("unknown command: " + line); break;
            }
        }

        static void Frames(float seconds)
        {
            for (int end = Time.frame + FramesIn(seconds); !loaded && Time.frame < end;)
            {
                Time.frame++;
                if (Time.timeScale != 0) Each(GameObject.scene, "FixedUpdate");
                Each(GameObject.scene, "Update");
                Each(GameObject.scene, "OnGUI");
                // In this stub a routine waiting on a WWW blocks the whole loop until its request
                // ends, whereas in Unity frames go on during a download.
                foreach (var due in waiting.Where(w => w.frame <= Time.frame).ToList())
                {
                    if (loaded) break;
                    waiting.Remove(due);
                    (due.routine.Current as WWW)?.Wait();
                    Resume(due.routine);
                }
            }
        }

        static int FramesIn(float seconds) => (int)Math.Round(seconds / Time.deltaTime);

        /// <summary>Runs a coroutine to its next yield and sets when it goes on.</summary>
        internal static void Resume(IEnumerator routine)
        {
            try
            {
                if (!routine.MoveNext()) return;
                float seconds = (routine.Current as WaitForSeconds)?.seconds ?? 0;
                waiting.Add((routine, Time.frame + Math.Max(1, FramesIn(seconds))));
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        internal static void Send(GameObject target, string message, params object[] args) => Each(new[] { target }, message, args);

        // Calls the message by name on each component that has it; one that returns IEnumerator
        // runs as a coroutine, and an exception is printed.
        static void Each(IEnumerable<GameObject> objects, string message, params object[] args)
        {
            // This stub also calls disabled components, whereas Unity skips Update and similar
            // messages for a disabled Behaviour.
            foreach (Component component in objects.SelectMany(g => g.components).ToList())
            {
                MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (loaded || method == null) continue;
                try
                {
                    if (method.Invoke(component, args) is IEnumerator routine) Resume(routine);
                }
                catch (TargetInvocationException e)
                {
                    Console.WriteLine(e.InnerException);
                }
            }
        }

        internal static void PrintChange(string what, ref string shown, string value)
        {
            if (value != shown) Console.WriteLine(what + ": " + value);
            shown = value;
        }

        static void Show()
        {
            foreach (GameObject g in GameObject.scene)
            {
                Console.WriteLine($"{g.name} position {g.transform.position} scale {g.transform.localScale}");
                foreach (Component c in g.components)
                {
                    var fields = c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public)
                        .Where(f => f.DeclaringType != typeof(Component) && f.DeclaringType != typeof(Object))
                        .Select(f => (f.Name, value: f.GetValue(c)))
                        .Select(f => $" {f.Name}={(f.value is Object o ? o.name : f.value)}");
                    Console.WriteLine("  " + c.GetType().Name + string.Concat(fields));
                }
            }
        }
    }

    public static class Time
    {
        internal static int frame;
        public static float timeScale = 1;
        /// <summary>
        /// In this stub deltaTime stays 0.02 even when timeScale is 0, whereas Unity scales it;
        /// only FixedUpdate stops while paused.
        /// </summary>
        public static float deltaTime => 0.02f;
        /// <summary>
        /// In this stub time keeps counting while paused, whereas Unity's Time.time stops at
        /// timeScale 0.
        /// </summary>
        internal static float time => frame * deltaTime;
    }

    public static class Input
    {
        // Each button held, with the first frame it is down.
        internal static Dictionary<string, int> held = new Dictionary<string, int>();
        /// <summary>
        /// This stub accepts any button name, whereas Unity throws for a button not set up in its
        /// Input Manager.
        /// </summary>
        public static bool GetButton(string buttonName) => held.ContainsKey(buttonName);
        public static bool GetButtonDown(string buttonName) => held.TryGetValue(buttonName, out int frame) && frame == Time.frame;
    }

    public static class GUI
    {
        internal static string click;
        internal static Dictionary<(float, float), string> typed = new Dictionary<(float, float), string>();
        static Dictionary<(float, float), string> labels = new Dictionary<(float, float), string>();

        internal static void Clear()
        {
            click = null;
            typed.Clear();
            labels.Clear();
        }

        public static bool Button(Rect position, string text)
        {
            if (text != click) return false;
            click = null;
            return true;
        }

        public static string TextField(Rect position, string text, int maxLength)
        {
            if (!typed.Remove((position.x, position.y), out string typedText)) return text;
            return typedText.Length > maxLength ? typedText.Substring(0, maxLength) : typedText;
        }

        public static void Label(Rect position, string text)
        {
            labels.TryGetValue((position.x, position.y), out string shown);
            Engine.PrintChange("Label", ref shown, text);
            labels[(position.x, position.y)] = shown;
        }
    }

    /// <summary>key=value lines in PlayerPrefs.txt in the working directory.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, string> prefs = new Dictionary<string, string>();

        internal static void Load()
        {
            prefs.Clear();
            if (!File.Exists(FileName)) return;
            foreach (string[] pair in File.ReadAllLines(FileName).Select(l => l.Split('=', 2)).Where(p => p.Length == 2))
                prefs[pair[0]] = pair[1];
        }

        public static string GetString(string key) => prefs.GetValueOrDefault(key, "");
        public static int GetInt(string key) => int.TryParse(GetString(key), out int value) ? value : 0;

        /// <summary>
        /// This stub writes the file on every call, whereas Unity saves on quit or on
        /// PlayerPrefs.Save.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            prefs[key] = value.ToString(CultureInfo.InvariantCulture);
            File.WriteAllLines(FileName, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Application
    {
        // Set by the start, as the engine's scene loader would.
        public static int loadedLevel;

        public static void LoadLevel(string name)
        {
            Console.WriteLine("LoadLevel " + name);
            // In this stub the run stops here: later calls this frame are skipped and Run returns,
            // whereas Unity loads the scene at the end of the frame.
            Engine.loaded = true;
        }

        public static void LoadLevel(int index) => LoadLevel(index.ToString());
    }
}
