// Stand-in for Unity (UnityEngine): time, input, physics, scenes, player prefs, the log and the
// player's host side (UnityPlayer), which the start and the tests drive.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the player, in place of Unity's native player: scene builders, one frame
    /// per call, input for the next frame, focus and quit.
    /// </summary>
    public static class UnityPlayer
    {
        public static bool HasQuit { get; internal set; }

        public static void RegisterScene(string i_Name, Action i_Builder)
        {
            SceneManager.s_Builders[i_Name] = i_Builder;
        }

        public static void Frame(float i_DeltaTime)
        {
            PlayerLoop.Frame(i_DeltaTime);
        }

        public static void SetMouseButton(Vector2 i_Position, bool i_Pressed)
        {
            Input.mousePosition = i_Position;
            Input.s_MouseDown = i_Pressed;
            Input.s_MouseUp = !i_Pressed;
        }

        public static void SetTouch(Vector2 i_Position, TouchPhase i_Phase)
        {
            Input.s_Touches.Add(new Touch { position = i_Position, phase = i_Phase });
        }

        public static void PressKey(KeyCode i_Key)
        {
            Input.s_KeysDown.Add(i_Key);
        }

        public static void SetFocus(bool i_Focus)
        {
            PlayerLoop.SendToAll("OnApplicationFocus", i_Focus);
        }

        public static void Quit()
        {
            if (!HasQuit)
            {
                HasQuit = true;
                PlayerLoop.SendToAll("OnApplicationQuit");
                PlayerPrefs.Save();
            }
        }

        /// <summary>Destroys every object and forgets time, input, scenes and loaded prefs.</summary>
        public static void Reset()
        {
            PlayerLoop.Reset();
            SceneManager.Reset();
            Time.Reset();
            Input.EndFrame();
            PlayerPrefs.s_Values = null;
            HasQuit = false;
        }
    }

    public static class Time
    {
        internal static float s_FixedAccumulator;

        public static float time { get; private set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale { get; set; } = 1.0f;
        public static float fixedDeltaTime { get; set; } = 0.02f;

        internal static void BeginFrame(float i_DeltaTime)
        {
            unscaledDeltaTime = i_DeltaTime;
            // deltaTime is the host's step times timeScale with no cap, unlike Unity, which clamps
            // it to Time.maximumDeltaTime.
            deltaTime = i_DeltaTime * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            time = deltaTime = unscaledDeltaTime = s_FixedAccumulator = 0;
            timeScale = 1.0f;
        }
    }

    public enum KeyCode
    {
        Escape = 27,
        E = 101,
        G = 103,
        U = 117
    }

    public enum TouchPhase
    {
        Began,
        /// <summary>
        /// This stub has only two phases, so Ended is 1 here, unlike Unity, where Moved and
        /// Stationary come between and Ended is 3.
        /// </summary>
        Ended
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static bool s_MouseDown;
        internal static bool s_MouseUp;
        internal static readonly List<Touch> s_Touches = new List<Touch>();
        internal static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }

        public static int touchCount
        {
            get { return s_Touches.Count; }
        }

        public static Touch GetTouch(int i_Index)
        {
            return s_Touches[i_Index];
        }

        public static bool GetMouseButtonDown(int i_Button)
        {
            // Only the left button is tracked: buttons 1 and 2 give false here, unlike Unity,
            // where they are the right and middle buttons.
            return i_Button == 0 && s_MouseDown;
        }

        public static bool GetMouseButtonUp(int i_Button)
        {
            return i_Button == 0 && s_MouseUp;
        }

        public static bool GetKeyDown(KeyCode i_Key)
        {
            return s_KeysDown.Contains(i_Key);
        }

        internal static void EndFrame()
        {
            s_MouseDown = s_MouseUp = false;
            s_Touches.Clear();
            s_KeysDown.Clear();
        }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed sizes of a portrait screen, unlike Unity, which reports the real
        /// display.
        /// </summary>
        public static int width { get; internal set; } = 1080;
        public static int height { get; internal set; } = 1920;
        public static float dpi { get; internal set; } = 420;
    }

    public static class Application
    {
        public static bool isPlaying
        {
            get { return true; }
        }

        public static bool isEditor
        {
            get { return false; }
        }

        /// <summary>PERSISTENT_DATA_PATH points it elsewhere; tests use a fresh folder.</summary>
        public static string persistentDataPath
        {
            get
            {
                return Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
                       ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-player");
            }
        }

        public static void OpenURL(string i_Url)
        {
            // The link is only printed here, unlike Unity, which hands it to the system to open.
            Console.WriteLine("OpenURL " + i_Url);
        }

        public static void Quit()
        {
            UnityPlayer.Quit();
        }
    }

    public static class SystemInfo
    {
        /// <summary>The same in every start on one machine: a hash of the machine's name.</summary>
        public static string deviceUniqueIdentifier
        {
            get { return Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); }
        }
    }

    public static class Debug
    {
        public static void Log(object i_Message)
        {
            Console.WriteLine(i_Message);
        }

        public static void LogWarning(object i_Message)
        {
            Console.WriteLine("Warning: " + i_Message);
        }

        public static void LogError(object i_Message)
        {
            Console.WriteLine("Error: " + i_Message);
        }

        public static void LogException(Exception i_Exception)
        {
            Console.WriteLine("Exception: " + i_Exception);
        }

        public static void DrawLine(Vector3 i_Start, Vector3 i_End, Color i_Color, float i_Duration = 0.0f)
        {
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawSphere(Vector3 i_Center, float i_Radius)
        {
        }
    }

    /// <summary>Kept in a file under Application.persistentDataPath, written on Save and on quit.</summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> s_Values;

        private static string path
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        private static Dictionary<string, string> values
        {
            get
            {
                if (s_Values == null)
                {
                    s_Values = File.Exists(path)
                        ? System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
                        : new Dictionary<string, string>();
                }

                return s_Values;
            }
        }

        public static int GetInt(string i_Key, int i_Default = 0)
        {
            // A key set by SetString whose value is not a number makes int.Parse throw here,
            // unlike Unity, which gives the default for a key stored as another type.
            return values.TryGetValue(i_Key, out string value) ? int.Parse(value) : i_Default;
        }

        public static void SetInt(string i_Key, int i_Value)
        {
            values[i_Key] = i_Value.ToString();
        }

        public static string GetString(string i_Key, string i_Default = "")
        {
            return values.TryGetValue(i_Key, out string value) ? value : i_Default;
        }

        public static void SetString(string i_Key, string i_Value)
        {
            values[i_Key] = i_Value;
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(path, System.Text.Json.JsonSerializer.Serialize(values));
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal Action m_Complete;
        internal int m_Steps;

        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string i_Name)
        {
            name = i_Name;
        }

        public string name { get; }

        public bool IsValid()
        {
            return name != null;
        }
    }

    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> s_Builders = new Dictionary<string, Action>();
        private static readonly List<AsyncOperation> s_Operations = new List<AsyncOperation>();
        private static Scene s_ActiveScene;
        private static Scene? s_SceneBeingBuilt;
        internal static readonly Scene DontDestroyOnLoadScene = new Scene("DontDestroyOnLoad");

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        internal static Scene SceneBeingBuilt
        {
            get { return s_SceneBeingBuilt ?? s_ActiveScene; }
        }

        /// <summary>Loads on the next frame, as Unity does.</summary>
        public static void LoadScene(string i_Name, LoadSceneMode i_Mode = LoadSceneMode.Single)
        {
            queue(() => load(i_Name, i_Mode), 0);
        }

        /// <summary>Progress climbs to exactly 0.9f, then the scene is built and the operation is done.</summary>
        public static AsyncOperation LoadSceneAsync(string i_Name, LoadSceneMode i_Mode = LoadSceneMode.Single)
        {
            return queue(() => load(i_Name, i_Mode), 3);
        }

        public static AsyncOperation UnloadSceneAsync(string i_Name)
        {
            return queue(() => unload(i_Name), 0);
        }

        private static AsyncOperation queue(Action i_Complete, int i_Steps)
        {
            AsyncOperation operation = new AsyncOperation { m_Complete = i_Complete, m_Steps = i_Steps };
            s_Operations.Add(operation);
            return operation;
        }

        internal static void ProcessOperations()
        {
            foreach (AsyncOperation operation in s_Operations.ToList())
            {
                if (operation.progress < 0.9f && operation.m_Steps > 0)
                {
                    // Progress rises by fixed steps, unlike Unity, where it follows the real load.
                    // With 3 steps it reads 0.3, 0.6 and 0.9 over three frames, and the scene is
                    // built and isDone set in the fourth.
                    operation.progress = Math.Min(operation.progress + 0.9f / operation.m_Steps, 0.9f);
                    if (operation.progress > 0.89f)
                    {
                        operation.progress = 0.9f;
                    }

                    continue;
                }

                s_Operations.Remove(operation);
                operation.m_Complete();
                operation.progress = 1.0f;
                operation.isDone = true;
            }
        }

        private static IEnumerable<GameObject> roots(Func<Scene, bool> i_InScene)
        {
            return PlayerLoop.GameObjects.Where(gameObject => gameObject.transform.parent == null && i_InScene(gameObject.m_Scene)).ToList();
        }

        private static void load(string i_Name, LoadSceneMode i_Mode)
        {
            if (!s_Builders.TryGetValue(i_Name, out Action builder))
            {
                Debug.LogError($"Scene '{i_Name}' couldn't be loaded because it has not been added to the build settings");
                return;
            }

            if (i_Mode == LoadSceneMode.Single)
            {
                foreach (GameObject root in roots(scene => scene.name != DontDestroyOnLoadScene.name))
                {
                    PlayerLoop.DestroyImmediate(root);
                }
            }

            Scene scene = new Scene(i_Name);
            if (i_Mode == LoadSceneMode.Single || !s_ActiveScene.IsValid())
            {
                s_ActiveScene = scene;
            }

            s_SceneBeingBuilt = scene;
            PlayerLoop.s_BuildDepth++;
            try
            {
                builder();
            }
            finally
            {
                s_SceneBeingBuilt = null;
                PlayerLoop.EndBuild();
            }

            sceneLoaded?.Invoke(scene, i_Mode);
        }

        private static void unload(string i_Name)
        {
            foreach (GameObject root in roots(scene => scene.name == i_Name))
            {
                PlayerLoop.DestroyImmediate(root);
            }

            if (s_ActiveScene.name == i_Name)
            {
                s_ActiveScene = roots(scene => scene.name != DontDestroyOnLoadScene.name).Select(root => root.m_Scene).FirstOrDefault();
            }
        }

        internal static void Reset()
        {
            s_Operations.Clear();
            s_ActiveScene = default(Scene);
            sceneLoaded = null;
        }
    }
}
