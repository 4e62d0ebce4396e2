// Working replacement for the PreviewLabs PlayerPrefs package: typed keys kept in memory, every key
// written to one file under Application.persistentDataPath by Flush, and when the program ends, as
// Unity writes its own prefs on quit; the file is read back on first use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace PreviewLabs
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs;
		static string loadedFrom;

		static PlayerPrefs()
		{
			AppDomain.CurrentDomain.ProcessExit += (sender, e) => { if (prefs != null) Flush(); };
		}

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		// Read again whenever the saves folder has changed, or after the host has forgotten them.
		static Dictionary<string, object> Prefs
		{
			get
			{
				if (prefs == null || loadedFrom != FilePath)
					Read();
				return prefs;
			}
		}

		internal static void Forget() { prefs = null; }

		// One line a key: its type, its name and its value, the last two escaped.
		static void Read()
		{
			prefs = new Dictionary<string, object>();
			loadedFrom = FilePath;
			if (!File.Exists(loadedFrom))
				return;
			foreach (string line in File.ReadAllLines(loadedFrom))
			{
				string[] parts = line.Split(' ');
				if (parts.Length != 3)
					continue;
				string value = Uri.UnescapeDataString(parts[2]);
				prefs[Uri.UnescapeDataString(parts[1])] = parts[0] == "int" ? int.Parse(value, CultureInfo.InvariantCulture)
					: parts[0] == "float" ? float.Parse(value, CultureInfo.InvariantCulture)
					: parts[0] == "bool" ? bool.Parse(value) : (object)value;
			}
		}

		public static void Flush()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pref in Prefs)
			{
				string type = pref.Value is int ? "int" : pref.Value is float ? "float" : pref.Value is bool ? "bool" : "string";
				lines.Add(type + " " + Uri.EscapeDataString(pref.Key) + " " + Uri.EscapeDataString(Convert.ToString(pref.Value, CultureInfo.InvariantCulture)));
			}
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllLines(FilePath, lines);
		}

		public static void DeleteAll()
		{
			prefs = new Dictionary<string, object>();
			loadedFrom = FilePath;
			File.Delete(FilePath);
		}

		static T Get<T>(string key, T defaultValue)
		{
			object value;
			return Prefs.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		public static void SetInt(string key, int value) { Prefs[key] = value; }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static void SetFloat(string key, float value) { Prefs[key] = value; }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static void SetString(string key, string value) { Prefs[key] = value; }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void SetBool(string key, bool value) { Prefs[key] = value; }
		public static bool GetBool(string key) { return Get(key, false); }
		public static bool GetBool(string key, bool defaultValue) { return Get(key, defaultValue); }
	}
}
