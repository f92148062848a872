// Stand-in for Unity's PlayerPrefs (UnityEngine), written for ChibiTown's scripts.
// Kept in a text file ($CHIBITOWN_PREFS, default $HOME/.chibitown/prefs): one "key<TAB>type<TAB>value" a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs;

		static string Path
		{
			get
			{
				return Environment.GetEnvironmentVariable("CHIBITOWN_PREFS")
					?? System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".chibitown", "prefs");
			}
		}

		static Dictionary<string, object> Prefs
		{
			get
			{
				if (prefs != null) return prefs;
				prefs = new Dictionary<string, object>();
				if (File.Exists(Path))
					foreach (string line in File.ReadAllLines(Path))
					{
						string[] p = line.Split('\t');
						if (p.Length != 3) continue;
						string key = Unescape(p[0]), value = Unescape(p[2]);
						prefs[key] = p[1] == "int" ? int.Parse(value, CultureInfo.InvariantCulture)
							: p[1] == "float" ? float.Parse(value, CultureInfo.InvariantCulture) : (object)value;
					}
				return prefs;
			}
		}

		public static int GetInt(string key) { return Prefs.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static float GetFloat(string key) { return Prefs.TryGetValue(key, out object v) && v is float f ? f : 0; }
		public static string GetString(string key) { return Prefs.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void SetInt(string key, int value) { Prefs[key] = value; }
		public static void SetFloat(string key, float value) { Prefs[key] = value; }
		public static void SetString(string key, string value) { Prefs[key] = value; }

		public static void DeleteAll()
		{
			Prefs.Clear();
			Save();
		}

		public static void Save()
		{
			StringBuilder text = new StringBuilder();
			foreach (KeyValuePair<string, object> p in Prefs)
			{
				string type = p.Value is int ? "int" : p.Value is float ? "float" : "string";
				text.Append(Escape(p.Key)).Append('\t').Append(type).Append('\t')
					.Append(Escape(Convert.ToString(p.Value, CultureInfo.InvariantCulture))).Append('\n');
			}
			Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(Path)));
			File.WriteAllText(Path, text.ToString());
		}

		// Runtime.Reset: the next access reads the file again, as a new run of the game would.
		internal static void Forget() { prefs = null; }

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unescape(string s)
		{
			StringBuilder o = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { o.Append(s[i]); continue; }
				char c = s[++i];
				o.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c);
			}
			return o.ToString();
		}
	}
}
