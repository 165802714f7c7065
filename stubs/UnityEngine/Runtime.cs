// Stand-in for Unity's runtime services (Unity engine): Time driven by the frame loop, Debug
// printing to standard output, Application, Input fed by the host, Screen, QualitySettings,
// Resources (text files, registered prefabs, blank art), PlayerPrefs saved to a file, WWW doing a
// real HTTP GET, AsyncOperation.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static float timeSinceLevelLoad => time - Engine.levelLoadTime;

		internal static void Advance(float dt)
		{
			deltaTime = dt * timeScale;
			time += deltaTime;
		}

		internal static void Reset() { deltaTime = time = 0f; timeScale = 1f; Engine.levelLoadTime = 0f; }
	}

	public static class Debug
	{
		public static void Log(object message) => Write("", message);
		public static void LogWarning(object message) => Write("Warning: ", message);
		public static void LogError(object message) => Write("Error: ", message);

		static void Write(string kind, object message)
		{
			string line = kind + message;
			Engine.log.Add(line);
			Console.WriteLine("[log] " + line);
		}
	}

	public enum RuntimePlatform { WindowsEditor = 7, LinuxPlayer = 13, Android = 11 }

	public enum SystemLanguage { Belarusian = 2, English = 10, Russian = 30, Ukrainian = 39, Unknown = 42 }

	public static class Application
	{
		/// <summary>
		/// platform is always LinuxPlayer and version always 1.0 here, where Unity reports the
		/// running platform and the build's version.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static string version => "1.0";

		/// <summary>Follows the culture of the machine (CultureInfo.CurrentUICulture).</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
				{
					case "ru": return SystemLanguage.Russian;
					case "uk": return SystemLanguage.Ukrainian;
					case "be": return SystemLanguage.Belarusian;
					case "en": return SystemLanguage.English;
					default: return SystemLanguage.Unknown;
				}
			}
		}

		/// <summary>
		/// OpenURL and Quit only write to the log here; Unity opens the address and quits the
		/// player.
		/// </summary>
		public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
		public static void Quit() => Debug.Log("Application.Quit");
	}

	public enum KeyCode { None = 0, Escape = 27, Space = 32 }

	public struct Touch
	{
		public Vector2 position { get; set; }
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
		/// <summary>
		/// Only mouse button 0 and at most one touch exist here. GetTouch ignores its index, where
		/// Unity reports each button and touch and throws for an index out of range.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => button == 0 && Engine.mouseDown;
		public static int touchCount => Engine.touch.HasValue ? 1 : 0;
		public static Touch GetTouch(int index) => new Touch { position = Engine.touch.Value };
	}

	public static class Screen
	{
		/// <summary>
		/// The screen size is fixed at 1280 by 720 here.
		/// </summary>
		public static int width => 1280;
		public static int height => 720;
	}

	public static class QualitySettings
	{
		public static int level { get; private set; }
		public static void SetQualityLevel(int index) => level = index;
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static Object Load(string path) => Load(path, typeof(Object));

		public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

		/// <summary>
		/// A path with no prefab and no text file gives a blank object here, and null only for
		/// TextAsset, where Unity returns null for anything missing.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			GameObject prefab = Engine.Prefab(path);
			if (prefab != null) return systemTypeInstance.IsInstanceOfType(prefab) ? prefab : prefab.GetComponent(systemTypeInstance);
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (File.Exists(file) && systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
				return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
			if (systemTypeInstance == typeof(TextAsset)) return null;
			// Art is not shipped: a blank placeholder named after the path's last part.
			string key = systemTypeInstance.Name + ":" + path;
			if (assets.TryGetValue(key, out Object a) && a) return a;
			Object blank = systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(GameObject)
				? new GameObject(Path.GetFileName(path), false)
				: (Object)Activator.CreateInstance(systemTypeInstance, true);
			blank.name = Path.GetFileName(path);
			return assets[key] = blank;
		}
	}

	/// <summary>Kept in memory and written to File, when the host names one, at the end of each
	/// frame that changed them.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		static string file;
		static bool changed;

		/// <summary>Not Unity's: where the prefs are saved; null keeps them in memory only.</summary>
		public static string File
		{
			get => file;
			set
			{
				file = value;
				values.Clear();
				if (file != null && System.IO.File.Exists(file))
					foreach (string line in System.IO.File.ReadAllLines(file))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[line.Substring(0, tab)] = Uri.UnescapeDataString(line.Substring(tab + 1));
					}
			}
		}

		internal static void Reset() { file = null; values.Clear(); changed = false; }

		public static bool HasKey(string key) => values.ContainsKey(key);
		public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out string v) ? v : defaultValue;
		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
		public static void SetString(string key, string value) { values[key] = value ?? ""; changed = true; }
		public static void SetInt(string key, int value) => SetString(key, value.ToString(CultureInfo.InvariantCulture));
		public static void SetFloat(string key, float value) => SetString(key, value.ToString("R", CultureInfo.InvariantCulture));

		internal static void SaveIfChanged()
		{
			if (!changed || file == null) return;
			System.IO.File.WriteAllLines(file, values.Select(p => p.Key + "\t" + Uri.EscapeDataString(p.Value)));
			changed = false;
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}

	/// <summary>A real HTTP GET. The environment variable WWW_HOST (host:port) points every
	/// request's host at another server, such as one on 127.0.0.1.</summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		static readonly List<Task> onTheWay = new List<Task>();
		readonly Task<HttpResponseMessage> request;
		string body, failure;

		/// <summary>Not Unity's: lets the requests on their way arrive (10 s at most), as real time
		/// passes while the host waits.</summary>
		public static void Settle()
		{
			foreach (Task t in onTheWay.ToArray()) ((IAsyncResult)t).AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(10));
			onTheWay.Clear();
		}

		public WWW(string url)
		{
			string host = Environment.GetEnvironmentVariable("WWW_HOST");
			var uri = new UriBuilder(url);
			if (!string.IsNullOrEmpty(host))
			{
				string[] hp = host.Split(':');
				uri.Host = hp[0];
				if (hp.Length > 1) uri.Port = int.Parse(hp[1]);
			}
			request = client.GetAsync(uri.Uri);
			onTheWay.Add(request);
		}

		public bool isDone
		{
			get
			{
				if (!request.IsCompleted) return false;
				if (body == null && failure == null)
				{
					if (request.IsFaulted || request.IsCanceled) failure = request.Exception?.GetBaseException().Message ?? "Request timeout";
					else if (!request.Result.IsSuccessStatusCode) failure = (int)request.Result.StatusCode + " " + request.Result.ReasonPhrase;
					else body = request.Result.Content.ReadAsStringAsync().Result;
				}
				return true;
			}
		}

		public string text => isDone ? body ?? "" : "";
		public string error => isDone ? failure : null;
	}
}
