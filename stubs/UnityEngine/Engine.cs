// Stand-in for the Unity engine's player loop (UnityEngine): the loaded scene's objects, the frame
// (Start, FixedUpdate, Update, invokes and coroutines, LateUpdate) on scaled time, Time, Debug,
// PlayerPrefs kept in memory and saved to a file that the host names, and Application.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool loading;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // An exception thrown in a script is logged, as Unity's console does, and counted here.
        public static int errors;

        public static void Reset()
        {
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            Time.time = 0;
            Time.timeScale = 1;
            CrossPlatformInputManager.Reset();
            SceneManager.pending = null;
            errors = 0;
        }

        // Runs the named scene's builder with messages held back, then wakes it as Unity does.
        internal static void Load(string name)
        {
            foreach (GameObject obj in objects.Where(o => o.transform.parent == null).ToList())
                Object.Destroy(obj);
            invokes.Clear();
            coroutines.Clear();
            loading = true;
            try
            {
                SceneManager.build?.Invoke(name);
            }
            finally
            {
                loading = false;
            }
            foreach (Behaviour behaviour in objects.ToList().SelectMany(o => o.components.OfType<Behaviour>()).ToList())
                behaviour.Refresh();
        }

        public static void Frame(float seconds)
        {
            Time.frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (Behaviour behaviour in Live())
            {
                if (!behaviour.started && behaviour.live)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            // FixedUpdate is sent once per frame with the frame's scaled deltaTime, unlike Unity,
            // which calls it zero or more times per frame on a fixed time step.
            Broadcast("FixedUpdate");
            Broadcast("Update");
            while (invokes.Where(i => i.time <= Time.time).OrderBy(i => i.time).FirstOrDefault() is var due && due.target != null)
            {
                invokes.Remove(due);
                if (!due.target.destroyed && !Send(due.target, due.method))
                    Debug.LogError("Trying to Invoke method: " + due.target.GetType().Name + "." + due.method + " couldn't be called.");
            }
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (coroutine.owner.destroyed || !coroutine.owner.gameObject.activeInHierarchy)
                    coroutines.Remove(coroutine);
                else if (coroutines.Contains(coroutine) && coroutine.Ready())
                    coroutine.Step();
            }
            Broadcast("LateUpdate");
            SceneManager.Progress();
            Debug.EndFrame();
        }

        static List<Behaviour> Live() => objects.ToList().SelectMany(o => o.components.OfType<Behaviour>()).Where(b => b.live).ToList();

        static void Broadcast(string message)
        {
            foreach (Behaviour behaviour in Live())
                if (behaviour.live && behaviour.started)
                    Send(behaviour, message);
        }

        // Calls the named method, public or not, as Unity finds messages; false when there is none.
        internal static bool Send(Component target, string name, object argument = null)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
                methods[(type, name)] = method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            if (method == null)
                return false;
            ParameterInfo[] parameters = method.GetParameters();
            object[] arguments = parameters.Length == 0 ? null
                : new[] { argument is IConvertible && argument.GetType() != parameters[0].ParameterType ? Convert.ChangeType(argument, parameters[0].ParameterType) : argument };
            try
            {
                method.Invoke(target, arguments);
            }
            catch (TargetInvocationException e)
            {
                errors++;
                Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + type.Name + "." + name + ")");
            }
            return true;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        static HashSet<string> lastFrame = new HashSet<string>(), thisFrame = new HashSet<string>();

        // A message that was also logged in the frame before is not printed again, as the
        // console's Collapse shows a line that repeats every frame once.
        public static void Log(object message)
        {
            string line = message?.ToString();
            if (thisFrame.Add(line) && !lastFrame.Contains(line))
                Console.WriteLine(line);
        }

        public static void LogError(object message) => Log("Error: " + message);

        internal static void EndFrame()
        {
            (lastFrame, thisFrame) = (thisFrame, lastFrame);
            thisFrame.Clear();
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static string file;

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void DeleteAll() => values.Clear();

        /// <summary>
        /// Nothing is written until Load has named a file, unlike Unity, which saves PlayerPrefs to
        /// the platform's own storage.
        /// </summary>
        public static void Save()
        {
            if (file != null)
                File.WriteAllLines(file, values.Select(v => v.Key + "=" + v.Value));
        }

        // The host names the file that Save writes, and reads back what it holds.
        public static void Load(string path)
        {
            file = path;
            values.Clear();
            if (File.Exists(path))
                foreach (string[] pair in File.ReadAllLines(path).Select(l => l.Split('=')))
                    values[pair[0]] = int.Parse(pair[1]);
        }
    }

    public enum RuntimePlatform { WindowsPlayer, OSXPlayer, LinuxPlayer, Android, IPhonePlayer }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } =
            OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;

        /// <summary>
        /// The URL is only printed to the console, unlike Unity, which opens it in the system's
        /// browser.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AsyncOperation : YieldInstruction
    {
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        internal string scene;
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        object waitFor;
        float resumeAt;
        int frame;

        internal bool Ready() => Time.frameCount > frame && (waitFor is AsyncOperation operation ? operation.isDone : Time.time >= resumeAt);

        internal void Step()
        {
            bool more;
            try
            {
                more = routine.MoveNext();
            }
            catch (Exception e)
            {
                Engine.errors++;
                Debug.LogError(e.GetType().Name + ": " + e.Message);
                more = false;
            }
            if (!more)
            {
                Engine.coroutines.Remove(this);
                return;
            }
            waitFor = routine.Current;
            frame = Time.frameCount;
            resumeAt = Time.time + (waitFor is WaitForSeconds wait ? wait.seconds : 0);
        }
    }
}
