// Stand-in for Unity's Application, Screen, PlayerPrefs and Resources (engine not rebuilt): this machine's platform, prefs kept in a file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.Json;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXPlayer = 1, WindowsPlayer = 2, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		/// <summary>The folder named by UNITY_DATA_PATH, else a folder under the system temp dir; made on first use.</summary>
		public static string persistentDataPath
		{
			get
			{
				var path = Environment.GetEnvironmentVariable("UNITY_DATA_PATH");
				if (string.IsNullOrEmpty(path)) path = Path.Combine(Path.GetTempPath(), "unity-data");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static RuntimePlatform platform
		{
			get
			{
				if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows)) return RuntimePlatform.WindowsPlayer;
				if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX)) return RuntimePlatform.OSXPlayer;
				return RuntimePlatform.LinuxPlayer;
			}
		}
		public static bool isMobilePlatform { get { return false; } }
		public static int targetFrameRate { get; set; } = -1;
	}

	public static class Screen
	{
		public static int width { get { return 1920; } }
		public static int height { get { return 1080; } }
	}

	/// <summary>Every change is written at once to PlayerPrefs.json under Application.persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		// Each key maps to its kind ("int", "float" or "string") and the value as text.
		static Dictionary<string, string[]> Load()
		{
			var file = FilePath;
			return File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(file)) : new Dictionary<string, string[]>();
		}
		static void Store(Dictionary<string, string[]> prefs) { File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs)); }

		static string Get(string key, string kind)
		{
			return Load().TryGetValue(key, out var entry) && entry[0] == kind ? entry[1] : null;
		}
		static void Set(string key, string kind, string value)
		{
			var prefs = Load();
			prefs[key] = new[] { kind, value };
			Store(prefs);
		}

		public static int GetInt(string key, int defaultValue = 0) { var v = Get(key, "int"); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
		public static float GetFloat(string key, float defaultValue = 0f) { var v = Get(key, "float"); return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture); }
		public static void SetInt(string key, int value) { Set(key, "int", value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, "float", value.ToString("R", CultureInfo.InvariantCulture)); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, "string") ?? defaultValue; }
		public static void SetString(string key, string value) { Set(key, "string", value); }
		public static void DeleteAll() { if (File.Exists(FilePath)) File.Delete(FilePath); }
		/// <summary>Nothing is pending: every change is already in the file.</summary>
		public static void Save() { }
	}

	public static class Resources
	{
		/// <summary>No assets ship here: gives a blank object of the asked type, named after the path's last part.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			var name = path.Substring(path.LastIndexOf('/') + 1);
			if (systemTypeInstance == typeof(GameObject))
			{
				// A loaded prefab is an asset, not a scene object.
				var go = new GameObject(name);
				EngineHost.objects.Remove(go);
				return go;
			}
			var asset = (Object)Activator.CreateInstance(systemTypeInstance, true);
			asset.name = name;
			return asset;
		}
	}
}
