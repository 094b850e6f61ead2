// A stand-in for the Unity engine, not the engine: time, input, screen, application, saved
// preferences and logging, each set or read by the host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsEditor, Android, IPhonePlayer }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { None, Space, E, Escape, Menu }

    public static class Time
    {
        public static float time, deltaTime, fixedDeltaTime = 0.02f;
    }

    public static class Screen
    {
        /// <summary>
        /// Writable fields that the host sets, whereas Unity's Screen.width and height are
        /// read-only and report the real display.
        /// </summary>
        public static int width = 800, height = 480;
        public static float dpi;
    }

    public static class Application
    {
        public static RuntimePlatform platform;
        /// <summary>Records for the host to read: no scene data exists, nothing quits or opens.</summary>
        public static string loadedLevelName;
        public static bool quit;
        public static readonly List<string> openedURLs = new List<string>();
        public static void LoadLevel(string name) => loadedLevelName = name;
        public static void Quit() => quit = true;
        public static void OpenURL(string url) => openedURLs.Add(url);
        internal static void Reset() { platform = RuntimePlatform.Android; loadedLevelName = null; quit = false; openedURLs.Clear(); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this process's memory and only ints are kept, whereas Unity's
        /// PlayerPrefs persist between runs and also store floats and strings.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => ints.GetValueOrDefault(key, defaultValue);
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public struct Touch
    {
        /// <summary>
        /// Only position and phase, whereas Unity's Touch also carries fingerId, deltaPosition,
        /// tapCount and more.
        /// </summary>
        public Vector2 position;
        public TouchPhase phase;
        public Touch(float x, float y, TouchPhase phase) { position = new Vector2(x, y); this.phase = phase; }
    }

    /// <summary>The host sets touches, axes, keys, buttons and the mouse; a Down or Up holds for one step.</summary>
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
        public static Touch[] touches = new Touch[0];
        public static Vector3 mousePosition;

        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        /// <summary>
        /// Gives exactly what GetAxis gives here, whereas in Unity GetAxis applies input smoothing
        /// that GetAxisRaw skips.
        /// </summary>
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
        public static bool GetKey(KeyCode key) => held.Contains(key.ToString());
        public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());
        public static bool GetKeyDown(string name) => down.Contains(Enum.GetNames(typeof(KeyCode)).FirstOrDefault(k => k.ToLower() == name) ?? name);
        public static bool GetMouseButton(int button) => held.Contains("mouse" + button);
        public static bool GetMouseButtonDown(int button) => down.Contains("mouse" + button);
        public static bool GetMouseButtonUp(int button) => up.Contains("mouse" + button);

        public static void SetTouches(params Touch[] t) => touches = t;
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        /// <summary>Presses a key, button or mouse button ("mouse0"); it stays held until Release.</summary>
        public static void Press(string name) { held.Add(name); down.Add(name); }
        public static void Press(KeyCode key) => Press(key.ToString());
        public static void Release(string name) { held.Remove(name); up.Add(name); }
        public static void Release(KeyCode key) => Release(key.ToString());

        internal static void EndFrame() { down.Clear(); up.Clear(); }
        internal static void Reset() { axes.Clear(); held.Clear(); EndFrame(); touches = new Touch[0]; mousePosition = Vector3.zero; }
    }
}

namespace UnityScript.Lang
{
    public static class UnityRuntimeServices
    {
        public static System.Collections.IEnumerator GetEnumerator(object obj) => new ListEnumerator((System.Collections.IList)obj);

        /// <summary>Writes a changed value type back into the list being enumerated; objects need nothing.</summary>
        public static void Update(System.Collections.IEnumerator e, object newValue)
        {
            if (newValue != null && newValue.GetType().IsValueType && e is ListEnumerator l) l.list[l.index] = newValue;
        }

        class ListEnumerator : System.Collections.IEnumerator
        {
            internal readonly System.Collections.IList list;
            internal int index = -1;
            public ListEnumerator(System.Collections.IList list) { this.list = list; }
            public object Current => list[index];
            public bool MoveNext() => ++index < list.Count;
            public void Reset() => index = -1;
        }
    }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static object Coerce(object value, System.Type toType) =>
            value == null || toType.IsInstanceOfType(value) ? value : System.Convert.ChangeType(value, toType);
    }
}
