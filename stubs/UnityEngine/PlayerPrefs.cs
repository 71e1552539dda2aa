// Stand-in for the engine's PlayerPrefs: typed key/value preferences kept in the file
// PlayerPrefs.txt under Application.persistentDataPath, written on every change.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public sealed class PlayerPrefs
	{
		class Entry
		{
			public char mType;
			public string mValue;
		}

		static Dictionary<string, Entry> sEntries;
		static List<string> sOrder;
		static string sLoadedFrom;

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			Entry e = Find(key, 'i');
			return e != null ? int.Parse(e.mValue, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static string GetString(string key)
		{
			return GetString(key, "");
		}

		public static string GetString(string key, string defaultValue)
		{
			Entry e = Find(key, 's');
			return e != null ? e.mValue : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
		}

		public static void SetString(string key, string value)
		{
			Set(key, 's', value ?? "");
		}

		public static bool HasKey(string key)
		{
			Load();
			return sEntries.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			Load();
			if (sEntries.Remove(key))
			{
				sOrder.Remove(key);
				Write();
			}
		}

		static Entry Find(string key, char type)
		{
			Load();
			Entry e;
			if (key != null && sEntries.TryGetValue(key, out e) && e.mType == type)
			{
				return e;
			}
			return null;
		}

		static void Set(string key, char type, string value)
		{
			Load();
			Entry e;
			if (!sEntries.TryGetValue(key, out e))
			{
				e = new Entry();
				sEntries[key] = e;
				sOrder.Add(key);
			}
			e.mType = type;
			e.mValue = value;
			// Set and DeleteKey write the whole file at once in this stub, while the engine keeps
			// changes in memory until PlayerPrefs.Save is called or the application quits.
			Write();
		}

		static string FilePath()
		{
			// The engine keeps preferences in a platform store, such as the registry on Windows or
			// a plist on macOS, not in a tab-separated text file under persistentDataPath.
			return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
		}

		static void Load()
		{
			string path = FilePath();
			if (sEntries != null && sLoadedFrom == path)
			{
				return;
			}
			sEntries = new Dictionary<string, Entry>();
			sOrder = new List<string>();
			sLoadedFrom = path;
			if (!File.Exists(path))
			{
				return;
			}
			foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3 || parts[0].Length != 1)
				{
					continue;
				}
				string key = Unescape(parts[1]);
				Entry e = new Entry();
				e.mType = parts[0][0];
				e.mValue = Unescape(parts[2]);
				if (!sEntries.ContainsKey(key))
				{
					sOrder.Add(key);
				}
				sEntries[key] = e;
			}
		}

		static void Write()
		{
			StringBuilder sb = new StringBuilder();
			foreach (string key in sOrder)
			{
				Entry e = sEntries[key];
				sb.Append(e.mType).Append('\t').Append(Escape(key)).Append('\t').Append(Escape(e.mValue)).Append('\n');
			}
			File.WriteAllText(sLoadedFrom, sb.ToString(), Encoding.UTF8);
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					switch (n)
					{
						case 't': sb.Append('\t'); break;
						case 'n': sb.Append('\n'); break;
						case 'r': sb.Append('\r'); break;
						default: sb.Append(n); break;
					}
				}
				else
				{
					sb.Append(c);
				}
			}
			return sb.ToString();
		}

		// Forget what was read, so the next use reads the file again (Application.persistentDataPath may change).
		internal static void Reset()
		{
			sEntries = null;
			sOrder = null;
			sLoadedFrom = null;
		}
	}
}
