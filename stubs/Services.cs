// Stand-in for Unity's static services: Time, Random, Debug, Input, Screen, PlayerPrefs (kept in a
// JSON file), JsonUtility (handed to System.Text.Json), Resources and SceneManager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Scaled game time at the start of this frame.</summary>
        public static float time => (float)Engine.time;
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime => Engine.FrameTime * timeScale;
        public static float smoothDeltaTime => deltaTime;
        public static float unscaledDeltaTime => Engine.FrameTime;
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed) => generator = new System.Random(seed);

        /// <summary>Max excluded; a max at or below min gives min.</summary>
        public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);

        /// <summary>Max included.</summary>
        public static float Range(float min, float max) => min + (float)(generator.NextInt64(0, (1L << 32) + 1) / (double)(1L << 32)) * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum KeyCode
    {
        Escape
    }

    /// <summary>There is no keyboard: input comes as typed commands to the host.</summary>
    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => false;
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;

        static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.json";

        static Store Data
        {
            get
            {
                if (store == null)
                {
                    store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
                }
                return store;
            }
        }

        public static bool HasKey(string key) => Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key);

        public static int GetInt(string key) => Data.ints.TryGetValue(key, out int v) ? v : 0;

        public static float GetFloat(string key) => Data.floats.TryGetValue(key, out float v) ? v : 0f;

        public static string GetString(string key) => Data.strings.TryGetValue(key, out string v) ? v : "";

        public static void SetInt(string key, int value) => Set(key, () => Data.ints[key] = value);

        public static void SetFloat(string key, float value) => Set(key, () => Data.floats[key] = value);

        public static void SetString(string key, string value) => Set(key, () => Data.strings[key] = value);

        static void Set(string key, Action write)
        {
            Data.ints.Remove(key);
            Data.floats.Remove(key);
            Data.strings.Remove(key);
            write();
            Save();
        }

        public static void DeleteAll()
        {
            store = new Store();
            Save();
        }

        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));

        /// <summary>Forgets what is in memory, so the next read loads the file again.</summary>
        internal static void Unload() => store = null;
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public static class Resources
    {
        public static Object Load(string path) => Engine.resources.TryGetValue(path, out Object found) ? found : null;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the current frame.</summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}
