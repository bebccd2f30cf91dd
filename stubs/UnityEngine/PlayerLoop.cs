// Stand-in for the Unity engine (UnityEngine), not the engine: the player loop that the host runs
// frame by frame, with time, input, the screen, logging, the application and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Every frame counts as exactly 1/60 s times timeScale, whereas the engine measures the real
    /// time each frame took.
    /// </summary>
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> destroying = new HashSet<GameObject>();
        /// <summary>Answers of outside services, given on the next frame.</summary>
        internal static readonly List<Action> nextFrame = new List<Action>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static Action[] scenes;
        static int sceneToLoad = -1;
        internal static double scaledTime, unscaledTime;

        public static bool quit { get; internal set; }

        public static IEnumerable<GameObject> liveObjects => objects.Where(o => o.activeInHierarchy).ToArray();

        /// <summary>A new start: everything goes, and scene 0 of the given builders is built.</summary>
        public static void Start(params Action[] sceneBuilders)
        {
            objects.Clear();
            destroying.Clear();
            nextFrame.Clear();
            routines.Clear();
            scaledTime = unscaledTime = 0;
            Time.timeScale = 1;
            quit = false;
            PlayerPrefs.values = null;
            scenes = sceneBuilders;
            scenes[0]();
        }

        public static void RunFrame()
        {
            Time.deltaTime = Time.timeScale / 60f;
            scaledTime += Time.deltaTime;
            unscaledTime += 1 / 60.0;
            Action[] answers = nextFrame.ToArray();
            nextFrame.Clear();
            foreach (Action answer in answers) Guard(answer);
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.awoken))
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.enabled && !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.enabled && behaviour.gameObject.activeInHierarchy) Send(behaviour, "Update");
            }
            foreach (Routine routine in routines.ToArray())
            {
                if (!routine.owner.gameObject.activeInHierarchy || routine.owner.destroyed) routines.Remove(routine);
                else if (scaledTime >= routine.resumeAt && !Step(routine)) routines.Remove(routine);
            }
            foreach (GameObject gameObject in destroying)
            {
                gameObject.MarkDestroyed();
                gameObject.transform.parent = null;
            }
            destroying.Clear();
            objects.RemoveAll(o => o.destroyed);
            if (sceneToLoad >= 0)
            {
                foreach (GameObject gameObject in objects) gameObject.MarkDestroyed();
                objects.Clear();
                routines.Clear();
                int index = sceneToLoad;
                sceneToLoad = -1;
                scenes[index]();
            }
            Input.touched = false;
        }

        internal static void LoadScene(int index) => sceneToLoad = index;

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            if (Step(routine)) routines.Add(routine);
        }

        static bool Step(Routine routine)
        {
            bool more = false;
            Guard(() => more = routine.body.MoveNext());
            double wait = routine.body.Current is WaitForSeconds delay ? delay.seconds : 0;
            routine.resumeAt = scaledTime + wait;
            return more;
        }

        static List<MonoBehaviour> Behaviours() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        internal static void Send(MonoBehaviour behaviour, string message)
        {
            (Type, string) key = (behaviour.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
                messages[key] = method;
            }
            if (method != null) Guard(() => method.Invoke(behaviour, null));
        }

        /// <summary>A script's exception is printed and the frame goes on, as the engine logs it.</summary>
        public static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Exception error = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                string where = error.StackTrace?.Split('\n').FirstOrDefault(frame => !frame.TrimStart().StartsWith("at System."));
                Debug.Log(error.GetType().Name + ": " + error.Message + Environment.NewLine + where);
            }
        }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double resumeAt;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        /// <summary>1/60 s times timeScale for each frame.</summary>
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Input
    {
        internal static bool touched;
        public static Vector3 mousePosition { get; private set; }

        /// <summary>
        /// Only button 0 answers, and only for a touch that the host gave with Touch; the flag is
        /// cleared at the end of RunFrame. The engine reads the real mouse or touch.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && touched;

        /// <summary>For the host: a touch at this point, for the next frame.</summary>
        public static void Touch(Vector3 position)
        {
            touched = true;
            mousePosition = position;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1080 by 1920 screen, whereas the engine reports the real screen size.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to the console after a [log] tag instead of to the engine's log.
        /// </summary>
        public static void Log(object message) => Console.WriteLine("[log] " + message);
    }

    public static class Application
    {
        /// <summary>
        /// Only prints the address after a [url] tag; nothing is opened.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("[url] " + url);

        /// <summary>
        /// Only raises the quit flag for the host to read, where the engine would close the player.
        /// </summary>
        public static void Quit() => PlayerLoop.quit = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>At the end of the frame every object goes and scene index is built anew.</summary>
        public static void LoadScene(int sceneBuildIndex) => PlayerLoop.LoadScene(sceneBuildIndex);
    }
}
