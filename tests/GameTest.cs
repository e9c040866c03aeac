// Each test starts the game afresh in the example host: a new PlayerPrefs file, a new scene, and the
// console captured so that the test reads what the game printed.
using System;
using System.IO;
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public abstract class GameTest : IDisposable
	{
		readonly TextWriter console = Console.Out;
		readonly StringWriter output = new StringWriter();
		readonly string prefsFile = Path.GetTempFileName();

		/// <summary>What the first start printed.</summary>
		protected readonly string opening;

		/// <summary>Every test starts from a first run of the app, in English.</summary>
		protected GameTest()
		{
			Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
			Store.Billing.answerPaid = false;
			UnityEngine.Random.InitState(1);
			Console.SetOut(output);
			opening = Restart();
		}

		/// <summary>Starts the game again as a new run of the app would, with LANG set while it
		/// starts; the kept objects subscribe to static events in Awake and never leave, so the last
		/// run's subscribers are dropped. Returns what the start printed.</summary>
		protected string Restart(string lang = "en_US.UTF-8")
		{
			typeof(LinksDirector).GetField("onReward", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			typeof(IAPDirector).GetField("Rewarded", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			string saved = Environment.GetEnvironmentVariable("LANG");
			Environment.SetEnvironmentVariable("LANG", lang);
			int from = output.GetStringBuilder().Length;
			try
			{
				Program.Start();
			}
			finally
			{
				Environment.SetEnvironmentVariable("LANG", saved);
			}
			return output.ToString().Substring(from);
		}

		protected static void NoErrors(string printed) => Assert.DoesNotMatch("(?i)error:", printed);

		/// <summary>Runs the host's commands; returns what they printed.</summary>
		protected string Run(params string[] commands)
		{
			int from = output.GetStringBuilder().Length;
			foreach (var command in commands)
				Program.Run(command);
			return output.ToString().Substring(from);
		}

		protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

		protected static int Cash => PlayerPrefs.GetInt("playerCash");

		public void Dispose()
		{
			Console.SetOut(console);
			File.Delete(prefsFile);
		}
	}
}
