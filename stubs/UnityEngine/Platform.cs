// Stand-in for Unity's platform services (not Unity): time, log, screen and input that the host sets
// for each frame, the Resources folder copied beside the program, PlayerPrefs in a file, JSON over
// System.Text.Json, the system language from the environment, and a leaderboard kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime, time, timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.Error.WriteLine("warning: " + message);
        }
    }

    public static class Screen
    {
        public static int width = 1080, height = 1920;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static Vector3 acceleration = new Vector3(0, -1, 0);
        public static bool mouseButtonUp;

        public static int touchCount
        {
            get { return touches.Length; }
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && mouseButtonUp;
        }
    }

    public class TextAsset : Object
    {
        public byte[] bytes;

        public string text
        {
            get { return Encoding.UTF8.GetString(bytes); }
        }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            var folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            var file = Directory.Exists(folder) ? Directory.GetFiles(folder, path + ".*").FirstOrDefault() : null;
            // Only a TextAsset can come back; any other T gives null here, where Unity loads that
            // asset type.
            return file == null ? null : new TextAsset { name = path, bytes = File.ReadAllBytes(file) } as T;
        }
    }

    public static class PlayerPrefs
    {
        public static string folder = AppContext.BaseDirectory;

        private static Dictionary<string, string> _prefs;
        private static string _file;

        private static string file
        {
            get { return Path.Combine(folder, "PlayerPrefs.json"); }
        }

        // Read again when the folder changes.
        private static Dictionary<string, string> prefs
        {
            get
            {
                if (_file != file)
                {
                    _file = file;
                    _prefs = File.Exists(_file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(_file)) : new Dictionary<string, string>();
                }
                return _prefs;
            }
        }

        public static string GetString(string key)
        {
            return prefs.TryGetValue(key, out var value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            // Kept in memory only until Save, whereas Unity also writes prefs when the application
            // quits.
            prefs[key] = value;
        }

        public static void Save()
        {
            Directory.CreateDirectory(folder);
            File.WriteAllText(file, JsonSerializer.Serialize(prefs));
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Public properties are written too and private [SerializeField] fields are not, unlike
        /// Unity's JsonUtility.
        /// </summary>
        private static JsonSerializerOptions _options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), _options);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, _options);
        }
    }

    public enum SystemLanguage { Chinese, ChineseSimplified, ChineseTraditional, English }

    public static class Application
    {
        // The first of LC_ALL, LC_MESSAGES and LANG that is set; zh_TW and zh_HK are traditional.
        public static SystemLanguage systemLanguage
        {
            get
            {
                var lang = new[] { "LC_ALL", "LC_MESSAGES", "LANG" }.Select(Environment.GetEnvironmentVariable).FirstOrDefault(v => !string.IsNullOrEmpty(v)) ?? "";
                if (!lang.StartsWith("zh"))
                    return SystemLanguage.English;
                return lang.Contains("TW") || lang.Contains("HK") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
            }
        }
    }

    // The leaderboard stand-in: scores are kept in memory for each board.
    public static class Social
    {
        private static Dictionary<string, List<long>> _boards = new Dictionary<string, List<long>>();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!_boards.ContainsKey(board))
                _boards[board] = new List<long>();
            _boards[board].Add(score);
            callback?.Invoke(true);
        }

        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("leaderboard");
            foreach (var board in _boards)
                Console.WriteLine("  " + board.Key + ": " + string.Join(" ", board.Value.OrderBy(s => s)));
        }
    }
}
