// Stand-in for Unity's services: PlayerPrefs (kept in memory, loaded from and saved to the file that
// the PLAYERPREFS_FILE setting names), Application (language from LANG; OpenURL prints the link),
// Debug (prints lines) and Analytics (prints each custom event with its data).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values;

		/// <summary>The file named by PLAYERPREFS_FILE, else playerprefs.txt in the working folder.</summary>
		public static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";

		static Dictionary<string, int> Values => values ??= File.Exists(FilePath)
			? File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		internal static void Reload() { values = null; }

		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int v) ? v : defaultValue;
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void Save() => File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));
	}

	public enum SystemLanguage { Belarusian, English, Russian, Ukrainian }

	public static class Application
	{
		/// <summary>From the machine's language (LANG): ru, uk and be are Russian, Ukrainian and
		/// Belarusian; anything else is English.</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
				return lang.StartsWith("ru") ? SystemLanguage.Russian
					: lang.StartsWith("uk") ? SystemLanguage.Ukrainian
					: lang.StartsWith("be") ? SystemLanguage.Belarusian
					: SystemLanguage.English;
			}
		}

		public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("ERROR: " + message);
	}
}

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult { Ok }

	public static class Analytics
	{
		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			string data = eventData == null ? "" : " " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value));
			Console.WriteLine("Analytics: " + customEventName + data);
			return AnalyticsResult.Ok;
		}
	}
}
