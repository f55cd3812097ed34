// Stand-in for the Unity engine's value types and static services: Vector2/3, Color, Mathf, Time, Screen, Input, Application, SystemInfo, Resources, Debug, SceneManager.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.U2D;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero { get { return new Vector2(0f, 0f); } }
        public static Vector2 one { get { return new Vector2(1f, 1f); } }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 operator -(Vector2 a) { return new Vector2(-a.x, -a.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static Vector2 operator *(float d, Vector2 a) { return new Vector2(a.x * d, a.y * d); }
        public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

        public override string ToString() { return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ")"; }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z = 0f)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

        public override string ToString() { return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ", " + z.ToString("F2") + ")"; }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
        public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
    }

    public static class Mathf
    {
        public static float Max(float a, float b) { return a > b ? a : b; }
        public static int Max(int a, int b) { return a > b ? a : b; }
        public static float Min(float a, float b) { return a < b ? a : b; }
        public static int Min(int a, int b) { return a < b ? a : b; }
        public static float Abs(float f) { return Math.Abs(f); }
        public static int Abs(int i) { return Math.Abs(i); }
        public static float Clamp(float value, float min, float max) { return value < min ? min : (value > max ? max : value); }
        public static int Clamp(int value, int min, int max) { return value < min ? min : (value > max ? max : value); }
        public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }

        public static float MoveTowards(float current, float target, float maxDelta)
        {
            if (Math.Abs(target - current) <= maxDelta)
            {
                return target;
            }
            return current + Math.Sign(target - current) * maxDelta;
        }
    }

    public static class Time
    {
        //Set by the host: the length of the frame being run
        public static float deltaTime = 1f / 30f;
    }

    /// <summary>
    /// Fixed at 1920 by 1080 unless the host changes them, while Unity reports the current screen
    /// or window size.
    /// </summary>
    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }

    /// <summary>
    /// Only a few of Unity's KeyCode members are defined, with Unity's numbers, so Enum.TryParse of
    /// a name such as F1 fails here but succeeds with Unity.
    /// </summary>
    public enum KeyCode
    {
        None = 0,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        //Joypad N (1-based) button B is Joystick1Button0 + 20 * (N - 1) + B
        Joystick1Button0 = 350,
        Joystick2Button0 = 370,
        Joystick3Button0 = 390,
        Joystick4Button0 = 410,
    }

    public static class Input
    {
        static HashSet<KeyCode> mKeysDown = new HashSet<KeyCode>();
        static Dictionary<string, float> mAxes = new Dictionary<string, float>();
        static string[] mJoystickNames = { "", "", "", "" };
        static bool[] mMouseButtonsDown = new bool[3];

        //Set by the host
        public static Vector3 mousePosition;
        public static string inputString = "";

        //The host presses keys for one frame only, so a key is held exactly in the frame it went down
        public static bool GetKey(KeyCode key) { return mKeysDown.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return mKeysDown.Contains(key); }

        /// <summary>
        /// An axis never set gives 0 here, while Unity throws an ArgumentException for an axis that
        /// is not set up in its input settings.
        /// </summary>
        public static float GetAxisRaw(string axisName)
        {
            float value;
            mAxes.TryGetValue(axisName, out value);
            return value;
        }

        public static string[] GetJoystickNames() { return (string[])mJoystickNames.Clone(); }

        public static bool GetMouseButtonDown(int button)
        {
            return button >= 0 && button < mMouseButtonsDown.Length && mMouseButtonsDown[button];
        }

        //Like Unity, a mouse button counts as a key
        public static bool anyKeyDown
        {
            get { return mKeysDown.Count > 0 || Array.IndexOf(mMouseButtonsDown, true) >= 0; }
        }

        //HOST

        public static void setKeyDown(KeyCode key) { mKeysDown.Add(key); }
        public static void setAxis(string axisName, float value) { mAxes[axisName] = value; }
        public static void setJoystickName(int index0, string joystickName) { mJoystickNames[index0] = joystickName; }
        public static void setMouseButtonDown(int button) { mMouseButtonsDown[button] = true; }

        public static void endFrame()
        {
            mKeysDown.Clear();
            Array.Clear(mMouseButtonsDown);
            inputString = "";
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16,
        PS4 = 25,
        XboxOne = 27,
        Switch = 32,
        GameCoreXboxOne = 36,
        PS5 = 44,
    }

    public static class Application
    {
        static string mPersistentDataPath = Path.Combine(Path.GetTempPath(), "standin-persistent-data");

        /// <summary>
        /// Fixed to LinuxPlayer unless changed, while Unity reports the platform actually running.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static bool quitRequested;

        //Like Unity, the folder always exists
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(mPersistentDataPath);
                return mPersistentDataPath;
            }
            // Unity's persistentDataPath has no setter. Here it can point to another folder, which
            // the next get creates.
            set { mPersistentDataPath = value; }
        }

        /// <summary>
        /// Only records the request, while Unity's Quit closes the player.
        /// </summary>
        public static void Quit() { quitRequested = true; }
        /// <summary>
        /// Only prints the URL, while Unity opens it with the system's handler.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
    }

    public static class SystemInfo
    {
        public static string deviceModel = "PC";
    }

    public static class Resources
    {
        static Dictionary<string, Object> mLoaded = new Dictionary<string, Object>();

        //No assets ship with the stand-in: a sprite atlas is a blank placeholder, anything else is missing
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) != typeof(SpriteAtlas))
            {
                return null;
            }
            Object loaded;
            if (!mLoaded.TryGetValue(path, out loaded))
            {
                loaded = new SpriteAtlas();
                loaded.name = path.Substring(path.LastIndexOf('/') + 1);
                mLoaded[path] = loaded;
            }
            return (T)loaded;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header) { this.header = header; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        //Set by the host: builds the named scene's objects (called between beginSceneLoad and endSceneLoad)
        public static Action<string> sceneBuilder;
        internal static string mPendingSceneName;

        //Like Unity, the scene is loaded at the start of the next frame
        public static void LoadScene(string sceneName) { mPendingSceneName = sceneName; }
    }
}
