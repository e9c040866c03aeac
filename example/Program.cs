// The example host: plays Unity's part for the game's scripts. It builds the scenes (MenuScenes.cs,
// GameplayScenes.cs), runs frames, and turns the commands read from standard input into taps,
// waits, trigger contacts, the car's speed and banner clicks; and it builds PrimitivesPro meshes.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using AppodealAds.Unity.Api;
using UnityEngine;

namespace Example
{
	public static class Program
	{
		/// <summary>The length of one frame, in seconds.</summary>
		public const float Step = 0.05f;

		public static void Main()
		{
			Start();
			string line;
			while ((line = Console.ReadLine()) != null)
				Run(line);
			PlayerPrefs.Save();
		}

		/// <summary>Registers the scenes, loads the main menu, the first scene, and runs its first frame.</summary>
		public static void Start()
		{
			Player.Reset();
			MenuScenes.Register();
			GameplayScenes.Register();
			Player.LoadFirstScene(MenuScenes.MainMenu);
			Player.Frame(Step);
		}

		/// <summary>Runs one command; every command but wait runs within one frame.</summary>
		public static void Run(string line)
		{
			string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				return;
			string rest = words.Length > 1 ? words[1].Trim() : "";
			var last = Player.Objects.LastOrDefault();
			switch (words[0])
			{
				case "tap": Player.Frame(Step, () => Tap(rest)); break;
				case "wait":
					if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
						goto default;
					for (int frames = (int)Math.Round(seconds / Step); frames > 0; frames--)
						Player.Frame(Step);
					break;
				case "drive": Player.Frame(Step, () => Drive(rest)); break;
				case "speed":
					if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out float kmh))
						goto default;
					Player.Frame(Step, () => Car().GetComponent<EVP.VehicleController>().speed = kmh / 3.6f);
					break;
				case "click" when rest == "banner": Player.Frame(Step, Appodeal.clickBanner); break;
				case "show": Show(); break;
				case "mesh": GenerateMesh(rest); break;
				default: Console.WriteLine("error: unknown command: " + line); break;
			}
			// A scene was loaded: its first frame, in which its scripts Start, comes before anything else.
			if (last is not null && last == null)
				Player.Frame(Step);
		}

		/// <summary>A button press: public method M of the scene's script X, with one argument if given.</summary>
		static void Tap(string what)
		{
			string[] words = what.Split(' ', 2);
			string[] target = words[0].Split('.');
			var type = target.Length == 2 ? typeof(GameplayDirector).Assembly.GetType(target[0]) : null;
			var script = type == null ? null : Player.Objects.Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null);
			var method = script?.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
				.FirstOrDefault(m => m.Name == target[1] && m.GetParameters().Length == (words.Length > 1 ? 1 : 0));
			if (method == null)
			{
				Console.WriteLine("error: no " + words[0] + " in this scene");
				return;
			}
			try
			{
				var parameters = method.GetParameters();
				object[] args = parameters.Length == 0 ? null
					: new[] { Convert.ChangeType(words[1], parameters[0].ParameterType, CultureInfo.InvariantCulture) };
				method.Invoke(script, args);
			}
			catch (Exception e)
			{
				PrintError(words[0], e);
			}
		}

		/// <summary>Calls PrimitivesPro.Primitives.G's GenerateGeometry with a new Mesh and the given
		/// arguments, then prints the mesh's vertex and triangle counts and its extent on each axis.</summary>
		static void GenerateMesh(string what)
		{
			string[] words = what.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			var method = words.Length == 0 ? null : typeof(PrimitivesPro.Primitive).Assembly
				.GetType("PrimitivesPro.Primitives." + words[0])?.GetMethod("GenerateGeometry", BindingFlags.Public | BindingFlags.Static);
			if (method == null)
			{
				Console.WriteLine($"error: no mesh generator '{words.FirstOrDefault()}'");
				return;
			}
			var parameters = method.GetParameters();
			if (parameters.Length != words.Length)
			{
				Console.WriteLine($"error: {words[0]} takes {parameters.Length - 1} arguments: "
					+ string.Join(" ", parameters.Skip(1).Select(p => p.Name)));
				return;
			}
			var mesh = new Mesh();
			try
			{
				method.Invoke(null, parameters.Select((p, i) => i == 0 ? mesh : Argument(words[i], p.ParameterType)).ToArray());
			}
			catch (Exception e)
			{
				PrintError(words[0], e);
				return;
			}
			var vertices = mesh.vertices;
			string Extent(string axis, Func<Vector3, float> of) => $", {axis} {Number(vertices.Min(of))}..{Number(vertices.Max(of))}";
			Console.WriteLine($"{words[0]}: {vertices.Length} vertices, {mesh.triangles.Length / 3} triangles"
				+ (vertices.Length == 0 ? "" : Extent("x", v => v.x) + Extent("y", v => v.y) + Extent("z", v => v.z)));
		}

		/// <summary>A number in the invariant culture, or an enum value by its name.</summary>
		static object Argument(string word, Type type) =>
			!type.IsEnum ? Convert.ChangeType(word, type, CultureInfo.InvariantCulture)
			: Enum.IsDefined(type, word) ? Enum.Parse(type, word)
			: throw new FormatException($"'{word}' is not a {type.Name}: " + string.Join(", ", Enum.GetNames(type)));

		static string Number(float value) => value.ToString("0.##", CultureInfo.InvariantCulture);

		/// <summary>One error line for what a call through reflection threw.</summary>
		static void PrintError(string what, Exception e)
		{
			var inner = e is TargetInvocationException t ? t.InnerException : e;
			Console.WriteLine($"error: {what}: {inner.GetType().Name}: {inner.Message}");
		}

		static GameObject Car() => GameplayDirector.Instance != null ? GameplayDirector.Instance.theCar : null;

		/// <summary>The car's Base collider enters the named trigger.</summary>
		static void Drive(string name)
		{
			var trigger = GameObject.Find(name);
			var car = Car();
			var body = car == null ? null : Player.Objects.FirstOrDefault(g => g.name == "Base" && g.transform.parent != null && IsUnder(g.transform, car.transform));
			if (trigger == null || body == null)
				Console.WriteLine("error: no " + (trigger == null ? name : "car") + " to drive to");
			else
				Player.TriggerEnter(trigger, body.GetComponent<Collider>());
		}

		static bool IsUnder(Transform t, Transform root) => t == root || (t.parent != null && IsUnder(t.parent, root));

		/// <summary>The scene's active objects as a tree, with each Text's text, each Image's width,
		/// each WheelCollider's suspension and the colours set on each renderer's materials.</summary>
		static void Show()
		{
			Console.WriteLine("scene " + Player.ActiveScene + ":");
			foreach (var g in Player.Objects.Where(g => g.transform.parent == null))
				Show(g.transform, 1);
		}

		static readonly string[] ColorNames = { "_Color", "_Emission", "_CarColor" };

		static void Show(Transform t, int depth)
		{
			if (!t.gameObject.activeSelf)
				return;
			var text = t.GetComponent<UnityEngine.UI.Text>();
			var wheel = t.GetComponent<WheelCollider>();
			var materials = t.GetComponent<Renderer>()?.sharedMaterials.Select(m => m.name
				+ string.Concat(ColorNames.Where(c => m.GetColor(c) != Color.white).Select(c => " " + c + "=" + m.GetColor(c))));
			Console.WriteLine(new string(' ', 2 * depth) + t.name
				+ (text == null ? "" : ": \"" + text.text.Replace("\n", "\\n") + "\"")
				+ (wheel == null ? "" : " suspension " + wheel.suspensionDistance.ToString(CultureInfo.InvariantCulture))
				+ (t.GetComponent<UnityEngine.UI.Image>() == null ? "" : " width " + ((RectTransform)t).sizeDelta.x)
				+ (materials == null ? "" : " [" + string.Join("; ", materials) + "]"));
			for (int i = 0; i < t.childCount; i++)
				Show(t.GetChild(i), depth + 1);
		}
	}
}
