// Stand-in for the Unity engine (a host program, not rebuilt): Time, Input, Debug, PlayerPrefs, RemoteSettings and the device.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float timeScale = 1f;
        internal static void Advance(float frame) { deltaTime = frame * timeScale; time += deltaTime; }
        internal static void Reset() { deltaTime = 0; time = 0; timeScale = 1f; }
    }

    public enum KeyCode { None, Escape, LeftArrow, RightArrow, Space, Return }

    public static class Input
    {
        static KeyCode keyDown;
        static bool mouseDown;
        public static Vector3 mousePosition { get; private set; }
        /// <summary>
        /// Only the one key last passed to PressKey reads as down, and only until the end of the
        /// next Step. Unity can report several keys down in the same frame.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && key == keyDown; }
        /// <summary>
        /// Any button but 0 always reads as not pressed here, whereas Unity reports the other mouse
        /// buttons too.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

        /// <summary>Host: a key held down for the next frame.</summary>
        public static void PressKey(KeyCode key) { keyDown = key; }
        /// <summary>Host: a tap (the mouse's left button) at this screen point for the next frame.</summary>
        public static void Tap(Vector3 screenPosition) { mouseDown = true; mousePosition = screenPosition; }
        internal static void Clear() { keyDown = KeyCode.None; mouseDown = false; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
    }

    public enum RuntimePlatform { Android = 11, IPhonePlayer = 8 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }

    public static class Application
    {
        public static int targetFrameRate = -1;
        /// <summary>
        /// Always Android in this stub, whatever the machine; Unity reports the platform it
        /// actually runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static NetworkReachability internetReachability
        {
            // Never reports a carrier data network, only local-area reachability or none.
            get { return PlayerLoop.Online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
        }
        public static void OpenURL(string url) { Console.WriteLine("[Device] open URL: " + url); }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed portrait size and density, where Unity reports the real screen's values.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
        public static float dpi { get { return 420f; } }
    }

    public static class Handheld
    {
        public static void Vibrate() { Console.WriteLine("[Device] vibrate"); }
        /// <summary>
        /// The style is ignored here, while Unity sets the indicator style used on Android.
        /// </summary>
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
        public static void StartActivityIndicator() { Console.WriteLine("[Device] activity indicator on"); }
        public static void StopActivityIndicator() { Console.WriteLine("[Device] activity indicator off"); }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// The same identifier on every run and machine, where Unity reports one for the device.
        /// </summary>
        public static string deviceUniqueIdentifier { get { return "example-device-0001"; } }
    }

    public static class Resources
    {
        /// <summary>No resources ship with the game, so nothing is found.</summary>
        public static T Load<T>(string path) where T : Object { return null; }
    }

    /// <summary>The game's whole save, kept in memory; the host loads and saves it as key=value lines in PlayerLoop.PlayerPrefsFile.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values = new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value.ToString(CultureInfo.InvariantCulture); }
        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return values.TryGetValue(key, out var v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : defaultValue;
        }
        public static void SetFloat(string key, float value) { values[key] = value.ToString(CultureInfo.InvariantCulture); }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out var v) ? v : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }

        public static void Save()
        {
            if (PlayerLoop.PlayerPrefsFile != null)
                File.WriteAllLines(PlayerLoop.PlayerPrefsFile, values.Select(p => p.Key + "=" + p.Value));
        }

        internal static void Load(string file)
        {
            values.Clear();
            if (file != null && File.Exists(file)) values = ReadKeyValues(file);
        }

        internal static Dictionary<string, string> ReadKeyValues(string file)
        {
            return File.ReadAllLines(file).Where(l => l.Contains('=') && !l.TrimStart().StartsWith("#"))
                .ToDictionary(l => l.Substring(0, l.IndexOf('=')).Trim(), l => l.Substring(l.IndexOf('=') + 1).Trim());
        }
    }

    /// <summary>The remote-config service: ForceUpdate raises Updated on a later frame; Get reads PlayerLoop.RemoteSettingsFile.</summary>
    public static class RemoteSettings
    {
        public delegate void UpdatedEventHandler();
        public static event UpdatedEventHandler Updated;

        static RemoteSettings() { PlayerLoop.Cleared += () => Updated = null; }

        public static void ForceUpdate() { if (PlayerLoop.Online) PlayerLoop.Later(() => Updated?.Invoke()); }

        static string Get(string key)
        {
            var file = PlayerLoop.RemoteSettingsFile;
            return file != null && File.Exists(file) && PlayerPrefs.ReadKeyValues(file).TryGetValue(key, out var v) ? v : null;
        }
        public static string GetString(string key, string defaultValue = "") { return Get(key) ?? defaultValue; }
        public static int GetInt(string key, int defaultValue = 0) { return int.TryParse(Get(key), out var i) ? i : defaultValue; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Loads nothing and changes no scene, unlike Unity, which loads the named scene.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName) { return new AsyncOperation(); }
    }
}
