// Stand-in for Unity's Time, Debug, PlayerPrefs, Application and Screen.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeSinceLevelLoad { get { return time; } }
        public static int frameCount { get; private set; }
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float fixedTime { get { return time; } }

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt; deltaTime = dt * timeScale;
            time += deltaTime; unscaledTime += dt; realtimeSinceStartup += dt;
            frameCount++;
        }
        internal static void Reset()
        {
            deltaTime = unscaledDeltaTime = time = unscaledTime = realtimeSinceStartup = 0;
            frameCount = 0; timeScale = 1f; fixedDeltaTime = 0.02f;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception) { EngineHost.ReportException(exception); }
        public static void LogException(Exception exception, Object context) { LogException(exception); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
        public static void Save() { }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
        public static int loadedLevel { get; internal set; }
        public static bool isPlaying { get { return true; } }
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android; } }
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static int targetFrameRate = -1;
        public static bool runInBackground;
        public static string persistentDataPath { get { return System.IO.Path.Combine(AppContext.BaseDirectory, "persistent"); } }
        public static string dataPath { get { return AppContext.BaseDirectory; } }
        public static void LoadLevel(string name) { Engine.Load(name, false); }
        public static void LoadLevel(int index) { LoadByIndex(index, false); }
        public static void LoadLevelAdditive(string name) { Engine.Load(name, true); }
        public static void LoadLevelAdditive(int index) { LoadByIndex(index, true); }
        static void LoadByIndex(int index, bool additive)
        {
            if (index < 0 || index >= Engine.sceneOrder.Count) Debug.LogError("Scene " + index + " couldn't be loaded.");
            else Engine.Load(Engine.sceneOrder[index], additive);
        }
        public static AsyncOperation LoadLevelAsync(string name) { return new AsyncOperation(() => Engine.Load(name, false)); }
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { return new AsyncOperation(() => Engine.Load(name, true)); }
        public static void Quit() { EngineHost.QuitRequested = true; }
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    public enum RuntimePlatform { WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

    // Done after one frame: the level is loaded when the frame that follows its start ends.
    public class AsyncOperation : YieldInstruction
    {
        internal readonly int doneFrame = Time.frameCount + 1;
        internal AsyncOperation(Action start) { start(); }
        public bool isDone { get { return Time.frameCount >= doneFrame; } }
        public float progress { get { return isDone ? 1f : 0f; } }
        public bool allowSceneActivation = true;
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
        public static float dpi = 160;
        public static int sleepTimeout;
    }
}
