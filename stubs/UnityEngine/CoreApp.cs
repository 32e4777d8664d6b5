// Stand-in for Unity's application services: Application (platform, paths, version, OpenURL,
// Quit), Debug (kept in a log the host prints and tests read), PlayerPrefs (kept in a file under
// persistentDataPath), Resources (text assets from the build output's Resources/ folder, blank
// placeholders for missing art), Screen, Input, QualitySettings and the Inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
		Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown,
		Hungarian = Hugarian
	}

	public static class Application
	{
		static RuntimePlatform runningPlatform = RuntimePlatform.Android;
		/// <summary>The phone platform the game runs on; the host or a test sets it. The editor
		/// platforms are refused: here the game runs only as a phone build.</summary>
		public static RuntimePlatform platform
		{
			get { return runningPlatform; }
			set
			{
				if (value == RuntimePlatform.OSXEditor || value == RuntimePlatform.WindowsEditor)
					throw new ArgumentException("The game runs here only as a phone build, not in the editor (" + value + ")");
				runningPlatform = value;
			}
		}
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static string version { get; set; } = "1.0.0";
		public static int targetFrameRate { get; set; } = -1;
		static string dataPath = Path.Combine(Path.GetTempPath(), "game-data");
		/// <summary>Where saves live; the host and the tests point it at a folder of their own.</summary>
		public static string persistentDataPath
		{
			get { Directory.CreateDirectory(dataPath); return dataPath; }
			set { dataPath = value; }
		}
		public static string streamingAssetsPath { get { return Path.Combine(persistentDataPath, "StreamingAssets"); } }
		/// <summary>Every address the game asked to open, in order.</summary>
		public static readonly List<string> openedUrls = new List<string>();
		public static void OpenURL(string url) { openedUrls.Add(url); }
		public static bool quitRequested;
		public static void Quit() { quitRequested = true; }
	}

	public static class Debug
	{
		/// <summary>Everything the game logged, in order; the host prints it.</summary>
		public static readonly List<string> messages = new List<string>();
		public static event Action<string> logged;
		static void Write(string line) { messages.Add(line); if (logged != null) logged(line); }
		public static void Log(object message) { Write(Convert.ToString(message)); }
		public static void LogError(object message) { Write("Error: " + message); }
		public static void LogException(Exception e) { Write("Exception: " + e); }
	}

	/// <summary>Key-value settings kept in a file under persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null || loadedFrom != FilePath)
				{
					values = new Dictionary<string, string>();
					loadedFrom = FilePath;
					if (File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath))
						{
							int i = line.IndexOf('=');
							if (i > 0) values[Uri.UnescapeDataString(line.Substring(0, i))] = Uri.UnescapeDataString(line.Substring(i + 1));
						}
				}
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string def) { string v; return Values.TryGetValue(key, out v) ? v : def; }
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int def) { string v; int r; return Values.TryGetValue(key, out v) && int.TryParse(v, out r) ? r : def; }
		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (var p in Values) lines.Add(Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value));
			File.WriteAllLines(FilePath, lines);
		}
	}

	public class TextAsset : Object
	{
		readonly string content;
		public TextAsset(string text) { content = text; }
		public string text { get { return content; } }
	}

	/// <summary>Loads what the game keeps under Resources/: text assets from the build output's
	/// Resources/ folder; anything else (prefabs, sprites, textures, sounds) is art that is not here
	/// and comes back as a blank placeholder of the asked type.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

		static string TextFile(string path)
		{
			foreach (string ext in new[] { ".txt", ".json", ".csv", ".bytes", ".xml" })
				if (File.Exists(Path.Combine(root, path + ext))) return Path.Combine(root, path + ext);
			return null;
		}

		public static Object Load(string path)
		{
			if (TextFile(path) != null) return Load(path, typeof(TextAsset));
			if (path.StartsWith("Texture")) return Load(path, typeof(Texture2D));
			return Load(path, typeof(GameObject));
		}

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static Object Load(string path, Type type)
		{
			string key = type.Name + ":" + path;
			Object o;
			if (cache.TryGetValue(key, out o)) return o;
			if (type == typeof(TextAsset) || type == typeof(Object))
			{
				string file = TextFile(path);
				if (file != null) o = new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
				else if (type == typeof(TextAsset)) return null;
				else o = Engine.NewAsset(Path.GetFileName(path));
			}
			else if (type == typeof(GameObject)) o = Engine.NewAsset(Path.GetFileName(path));
			else
			{
				o = (Object)Activator.CreateInstance(type, true);
				o.name = Path.GetFileName(path);
			}
			cache[key] = o;
			return o;
		}

		public static T[] LoadAll<T>(string path) where T : Object { return new T[0]; }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }
	}

	public static class Screen
	{
		public static int width { get; set; } = 750;
		public static int height { get; set; } = 1334;
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout { public const int NeverSleep = -1; }

	/// <summary>The touch screen: tests set the pointer and the button state.</summary>
	public static class Input
	{
		public static Vector3 mousePosition { get; set; }
		public static bool[] buttons = new bool[3];
		public static bool[] buttonsDown = new bool[3];
		public static bool GetMouseButton(int b) { return buttons[b]; }
		public static bool GetMouseButtonDown(int b) { return buttonsDown[b]; }
	}

	public static class QualitySettings
	{
		public static int level { get; private set; }
		public static void SetQualityLevel(int index) { level = index; }
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
}
