// Stand-in for Unity's PlayerPrefs (one file, like the device keeps them across launches), Resources and TextAsset (engine stand-in).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> dValues = new Dictionary<string, JsonElement>();
		internal static string sPath;
		static bool bLoaded;

		static string DefaultPath()
		{
			string env = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
			if (!string.IsNullOrEmpty(env)) return env;
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "QuestApp", "PlayerPrefs.json");
		}

		static void Load()
		{
			if (bLoaded) return;
			bLoaded = true;
			if (sPath == null) sPath = DefaultPath();
			if (sPath != "" && File.Exists(sPath))
				dValues = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(sPath)) ?? new Dictionary<string, JsonElement>();
		}

		static void Set(string key, object value)
		{
			Load();
			dValues[key] = JsonSerializer.SerializeToElement(value);
			// Every set writes the whole file at once here, whereas Unity keeps changes in memory
			// until Save is called or the application quits.
			Save();
		}

		public static void Save()
		{
			if (string.IsNullOrEmpty(sPath)) return;
			string dir = Path.GetDirectoryName(Path.GetFullPath(sPath));
			Directory.CreateDirectory(dir);
			File.WriteAllText(sPath, JsonSerializer.Serialize(dValues));
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			Load();
			return dValues.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int v) ? v : defaultValue;
		}
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			Load();
			return dValues.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : defaultValue;
		}
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			Load();
			return dValues.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
		}

		// The host part's choice: a file path, or "" to keep them in memory only.
		internal static void Reset(string path)
		{
			dValues = new Dictionary<string, JsonElement>();
			sPath = path;
			bLoaded = false;
		}
	}

	public class TextAsset : Object
	{
		internal byte[] aBytes = new byte[0];
		public TextAsset() { }
		public TextAsset(string text) { aBytes = System.Text.Encoding.UTF8.GetBytes(text ?? ""); }
		public string text { get { return System.Text.Encoding.UTF8.GetString(aBytes); } }
		public override string ToString() { return text; }
	}

	public static class Resources
	{
		internal static List<string> lFolders = new List<string>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (systemTypeInstance.IsAssignableFrom(typeof(GameObject)))
			{
				GameObject prefab = Engine.Prefab(path);
				if (prefab != null) return prefab;
			}
			foreach (string folder in lFolders)
			{
				string dir = Path.GetDirectoryName(Path.Combine(folder, path));
				if (!Directory.Exists(dir)) continue;
				// Files are found on disk by name with any extension, in folder order, rather than
				// in Unity's built Resources assets.
				foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
				{
					Object asset = LoadFile(file);
					if (asset != null && systemTypeInstance.IsInstanceOfType(asset)) return asset;
				}
			}
			return null;
		}

		internal static Object LoadFile(string file)
		{
			string ext = Path.GetExtension(file).ToLowerInvariant();
			Object asset = null;
			if (ext == ".txt" || ext == ".json" || ext == ".bytes" || ext == ".csv" || ext == ".xml")
				asset = new TextAsset { aBytes = File.ReadAllBytes(file) };
			else if (ext == ".png" || ext == ".jpg" || ext == ".jpeg")
			{
				Texture2D tex = new Texture2D(2, 2);
				tex.LoadImage(File.ReadAllBytes(file));
				asset = tex;
			}
			else if (ext == ".wav" || ext == ".ogg" || ext == ".mp3")
			{
				// Only a .wav file gets a length set here, and no samples are read for any format;
				// .ogg and .mp3 clips get no length, unlike Unity's imported audio.
				AudioClip clip = new AudioClip();
				byte[] data = File.ReadAllBytes(file);
				// A PCM wave's length: its data bytes over its bytes per second (the plain 44-byte header).
				if (ext == ".wav" && data.Length >= 44 && BitConverter.ToInt32(data, 28) > 0) clip.length = (float)BitConverter.ToInt32(data, 40) / BitConverter.ToInt32(data, 28);
				asset = clip;
			}
			if (asset != null) asset.name = Path.GetFileNameWithoutExtension(file);
			return asset;
		}
	}
}
