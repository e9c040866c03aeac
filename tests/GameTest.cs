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

		protected GameTest()
		{
			Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
			// The game's objects subscribe in Awake and never leave: drop the last test's subscribers.
			typeof(IAPDirector).GetField("Rewarded", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			Store.Billing.answerPaid = false;
			UnityEngine.Random.InitState(1);
			Console.SetOut(output);
			Program.Start();
		}

		/// <summary>Runs the host's commands; returns what they printed.</summary>
		protected string Run(params string[] commands)
		{
			int from = output.GetStringBuilder().Length;
			foreach (var command in commands)
				Program.Run(command);
			return output.ToString().Substring(from);
		}

		protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

		protected static GameObject Named(string name) => GameObject.Find(name);

		protected static int Cash => PlayerPrefs.GetInt("playerCash");

		public void Dispose()
		{
			Console.SetOut(console);
			File.Delete(prefsFile);
		}
	}
}
