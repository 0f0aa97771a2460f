// Host side of the engine stand-in (used only by the example and tests): scenes, prefabs, frames, input, errors.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static readonly List<Exception> Exceptions = new List<Exception>();
        // Called once a frame with the scaled and unscaled frame time (tween engines hook in here).
        public static event Action<float, float> FrameTick;
        // Called by Reset so other stand-ins can clear their static state.
        public static event Action Resetting;
        public static bool QuitRequested { get; internal set; }

        public static void Reset()
        {
            Engine.Clear();
            PlayerPrefs.DeleteAll();
            Time.Reset();
            Input.Reset();
            Random.InitState(0);
            Application.loadedLevelName = "";
            Application.loadedLevel = -1;
            Exceptions.Clear();
            QuitRequested = false;
            if (Resetting != null) Resetting();
        }

        public static void RegisterScene(string name, Action build)
        {
            if (!Engine.sceneOrder.Contains(name)) Engine.sceneOrder.Add(name);
            Engine.scenes[name] = build;
        }

        // The prefab is built with its root inactive; it becomes an asset, outside the scene, active again.
        public static void RegisterPrefab(string path, GameObject prefab)
        {
            MarkAsset(prefab);
            prefab.activeSelfFlag = true;
            Engine.prefabs[path] = prefab;
        }
        static void MarkAsset(GameObject go)
        {
            go.isAsset = true;
            Engine.objects.Remove(go);
            foreach (Transform c in go.transform.children) MarkAsset(c.gameObject);
        }

        public static void Step() { Step(1f / 60f); }
        public static void Step(float deltaTime) { Engine.Step(deltaTime); }
        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 1e-4f; t += 1f / 60f) Engine.Step(1f / 60f);
        }
        public static void PressKey(KeyCode key) { Input.Press(key); }

        public static void ReportException(Exception e)
        {
            Exceptions.Add(e);
            Console.WriteLine("Exception: " + e);
        }
        public static void RunGuarded(Action action)
        {
            try { action(); }
            catch (Exception e) { ReportException(e); }
        }
        internal static void Tick(float dt, float unscaledDt)
        {
            if (FrameTick == null) return;
            foreach (Action<float, float> a in FrameTick.GetInvocationList())
            {
                RunGuarded(() => a(dt, unscaledDt));
            }
        }
    }
}
