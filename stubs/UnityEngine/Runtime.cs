// Stand-in for the Unity engine (Unity 5's API): time, the console, saved preferences, audio, UI
// data and scene loading. PlayerPrefs are kept in memory; no sound is played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1f;
        internal static float time;
    }

    public static class Debug
    {
        public static bool isDebugBuild => true;

        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);

        // There is no editor view to draw in.
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void Save() { }
        public static void DeleteAll() => values.Clear();
    }

    public static class Resources
    {
        public static void UnloadUnusedAssets() { }
    }

    public static class Application
    {
        // There is no browser: the address is written to the console.
        public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL(" + url + ")");
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Sprite : Object { }

    public class Texture2D : Object { }

    public class CanvasGroup : Component
    {
        public float alpha;
        public bool interactable, blocksRaycasts;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    /// <summary>
    /// Scenes are not written: loading one makes its build index the active one and tells every
    /// live object, and nothing is unloaded.
    /// </summary>
    public static class SceneManager
    {
        static int active;

        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        public static void LoadScene(int sceneBuildIndex)
        {
            active = sceneBuildIndex;
            foreach (GameObject go in GameObject.all.ToArray())
                go.SendMessage("OnLevelWasLoaded", sceneBuildIndex);
        }
    }
}
