// Stand-in for the game engine's services (UnityEngine): time, screen, input, audio, stored
// preferences, the application and the social service. Devices and services that cannot be had
// here print one line instead: a heard sound, an opened address, a screenshot's path, a log line.
// There is no game service, so sign-in and score reports answer false.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;

        /// <summary>One frame is 1/60 s of scaled time.</summary>
        public static float deltaTime => timeScale / 60f;
    }

    public static class Screen
    {
        public static int height => 720;
    }

    public enum TouchPhase
    {
        Began,
        Moved
    }

    public enum KeyCode
    {
        Escape
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>What the start delivers for one frame.</summary>
    public static class Input
    {
        internal static Touch[] frameTouches = new Touch[0];
        internal static KeyCode? frameKey;
        internal static bool frameClick;

        public static int touchCount => frameTouches.Length;
        public static Touch[] touches => frameTouches;

        public static Touch GetTouch(int index) => frameTouches[index];

        public static bool GetKeyDown(KeyCode key) => frameKey == key;

        public static bool GetMouseButtonDown(int button) => button == 0 && frameClick;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        bool paused;

        public float volume = 1f;

        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null && AudioListener.volume > 0f && volume > 0f && !paused)
                Console.WriteLine("Sound: " + clip.name);
        }

        /// <summary>Sounds are printed as they start, so nothing is left playing to stop.</summary>
        public void Stop()
        {
        }

        public void Pause() => paused = true;

        public void UnPause() => paused = false;
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    /// <summary>Kept in a plain file beside the program's build output, one key and value a line.</summary>
    public static class PlayerPrefs
    {
        internal static string FilePath => Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

        static Dictionary<string, string> Load()
        {
            var values = new Dictionary<string, string>();
            if (File.Exists(FilePath))
                foreach (var line in File.ReadAllLines(FilePath))
                {
                    var tab = line.IndexOf('\t');
                    if (tab > 0)
                        values[line.Substring(0, tab)] = line.Substring(tab + 1);
                }
            return values;
        }

        static void Save(string key, string value)
        {
            var values = Load();
            values[key] = value;
            var lines = new List<string>();
            foreach (var pair in values)
                lines.Add(pair.Key + "\t" + pair.Value);
            File.WriteAllLines(FilePath, lines);
        }

        public static int GetInt(string key) => Load().TryGetValue(key, out var text) && int.TryParse(text, out var value) ? value : 0;

        public static void SetInt(string key, int value) => Save(key, value.ToString());

        public static string GetString(string key) => Load().TryGetValue(key, out var text) ? text : "";

        public static void SetString(string key, string value) => Save(key, value);
    }

    public static class Application
    {
        public static int targetFrameRate;

        /// <summary>The scene is changed at the end of the frame.</summary>
        public static void LoadLevel(string name) => Engine.pendingScene = name;

        public static void Quit()
        {
            Console.WriteLine("Application quits");
            Engine.HasQuit = true;
        }

        public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);

        /// <summary>There is no renderer: the path is printed, no file is written.</summary>
        public static void CaptureScreenshot(string filename) => Console.WriteLine("Screenshot: " + filename);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class LocalUser
    {
        public void Authenticate(Action<bool> callback) => callback(false);
    }

    public static class Social
    {
        public static LocalUser localUser { get; } = new LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback) => callback(false);

        public static void ShowLeaderboardUI() => Console.WriteLine("Leaderboard: no game service here");
    }
}
