// Stand-in for Unity's player loop, the part of the engine that a host drives: it holds the scene's
// objects, wakes and starts scripts, runs frames (Update, coroutines, InvokeRepeating), loads scenes
// at the end of a frame and delivers trigger contacts. Scenes are built by the host (Scenes).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		/// <summary>The host's scene builders by name: each creates and wires the scene's objects.</summary>
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static string ActiveScene { get; private set; }

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<(MonoBehaviour owner, string method, float rate, float next)> repeats =
			new List<(MonoBehaviour, string, float, float)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static int building, frameCount;
		static string pendingScene;

		/// <summary>Live scene objects, in creation order.</summary>
		public static IEnumerable<GameObject> Objects => objects.Where(g => !g.destroyed).ToArray();

		/// <summary>Destroys everything, clears time and loads PlayerPrefs again from its file.</summary>
		public static void Reset()
		{
			foreach (var g in objects.ToArray())
				Destroy(g);
			objects.Clear();
			routines.Clear();
			repeats.Clear();
			pendingScene = ActiveScene = null;
			building = frameCount = 0;
			Time.time = Time.deltaTime = 0f;
			PlayerPrefs.Reload();
		}

		public static void LoadFirstScene(string name) => Load(name);

		internal static void RequestLoad(string name)
		{
			if (Scenes.ContainsKey(name))
				pendingScene = name;
			else
				Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
		}

		/// <summary>One frame of dt seconds: Start of new scripts, then the input (a tap, which Unity's
		/// UI delivers during Update), Update, InvokeRepeating and coroutines; a scene load asked for
		/// during the frame ends it.</summary>
		public static void Frame(float dt, Action input = null)
		{
			frameCount++;
			Time.deltaTime = dt;
			Time.time += dt;
			foreach (var script in Scripts())
				if (script.awoken && !script.started && Runs(script))
				{
					script.started = true;
					Call(script, "Start", null);
				}
			input?.Invoke();
			foreach (var script in Scripts())
				if (script.started && Runs(script))
					Call(script, "Update", null);
			for (int i = 0; i < repeats.Count; i++)
			{
				var r = repeats[i];
				if (Time.time >= r.next && r.owner && r.owner.gameObject.activeInHierarchy)
				{
					repeats[i] = (r.owner, r.method, r.rate, r.next + r.rate);
					Call(r.owner, r.method, null);
				}
			}
			routines.RemoveAll(r => r.done || !r.owner || !r.owner.gameObject.activeInHierarchy);
			foreach (var r in routines.ToArray())
				if (!r.done && r.frame < frameCount && Time.time >= r.wakeAt)
					Advance(r);
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				Load(name);
			}
		}

		/// <summary>Takes a built hierarchy out of the scene as an asset: it lives only in its clones.</summary>
		public static GameObject Prefab(GameObject root)
		{
			foreach (var g in Tree(root))
			{
				objects.Remove(g);
				g.asset = true;
			}
			return root;
		}

		/// <summary>What the physics engine does when a collider enters a trigger.</summary>
		public static void TriggerEnter(GameObject trigger, Collider other)
		{
			if (!trigger.activeInHierarchy || !other.gameObject.activeInHierarchy)
				return;
			foreach (var script in trigger.components.OfType<MonoBehaviour>().ToArray())
				Call(script, "OnTriggerEnter", other);
			var triggerCollider = trigger.GetComponent<Collider>();
			foreach (var script in other.gameObject.components.OfType<MonoBehaviour>().ToArray())
				Call(script, "OnTriggerEnter", triggerCollider);
		}

		static void Load(string name)
		{
			foreach (var g in objects.ToArray())
				if (!g.keep)
					Destroy(g);
			ActiveScene = name;
			int first = objects.Count;
			building++;
			try { Scenes[name](); }
			finally { building--; }
			foreach (var g in objects.Skip(first).ToArray())
				Wake(g);
		}

		internal static void Register(GameObject g) => objects.Add(g);

		internal static IEnumerable<GameObject> Tree(GameObject root) =>
			new[] { root }.Concat(root.transform.children.ToArray().SelectMany(c => Tree(c.gameObject)));

		static IEnumerable<MonoBehaviour> Scripts() =>
			objects.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray());

		static bool Runs(MonoBehaviour script) => !script.destroyed && script.enabled && script.gameObject.activeInHierarchy;

		/// <summary>Awake, once, for the scripts of an active scene object, unless a scene is being built.</summary>
		internal static void Wake(GameObject g)
		{
			if (building > 0 || g.asset || g.destroyed || !g.activeInHierarchy)
				return;
			foreach (var script in g.components.OfType<MonoBehaviour>().ToArray())
				if (!script.awoken)
				{
					script.awoken = true;
					Call(script, "Awake", null);
				}
		}

		internal static void WakeTree(GameObject root)
		{
			foreach (var g in Tree(root).ToArray())
				Wake(g);
		}

		internal static void Keep(GameObject g)
		{
			while (g.transform.parent != null)
				g = g.transform.parent.gameObject;
			foreach (var o in Tree(g))
				o.keep = true;
		}

		/// <summary>Scripts that woke get OnDestroy first, as in Unity; then the object is gone.</summary>
		internal static void Destroy(Object obj)
		{
			if (obj is Component c && !(obj is Transform))
			{
				if (c is MonoBehaviour script && script.awoken && !c.destroyed)
					Call(script, "OnDestroy", null);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			var root = obj as GameObject ?? ((Component)obj).gameObject;
			foreach (var script in Tree(root).Where(g => !g.destroyed).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray())
				if (script.awoken)
					Call(script, "OnDestroy", null);
			foreach (var g in Tree(root).ToArray())
			{
				g.destroyed = true;
				foreach (var part in g.components)
					part.destroyed = true;
				objects.Remove(g);
			}
			root.transform.parent?.children.Remove(root.transform);
		}

		/// <summary>Calls a script's method by name with no argument or the one given; an exception in
		/// it is logged and play goes on, as in Unity. False when the script has no such method.</summary>
		internal static bool Call(MonoBehaviour script, string methodName, object argument)
		{
			var key = (script.GetType(), methodName);
			if (!methods.TryGetValue(key, out var method))
				methods[key] = method = script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
			if (method == null)
				return false;
			try
			{
				method.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { argument });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError($"{e.InnerException.GetType().Name}: {e.InnerException.Message} in {script.GetType().Name}.{methodName}");
			}
			return true;
		}

		/// <summary>Copies a hierarchy with every component and its fields; references inside it point
		/// to the copies. The copies wake once all of them are made.</summary>
		internal static Object Clone(Object original)
		{
			var root = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			building++;
			var copy = CloneTree(root, null, map);
			building--;
			copy.name = root.name + "(Clone)";
			foreach (var part in map.Values.OfType<Component>())
				for (var type = part.GetType(); type != typeof(Component); type = type.BaseType)
					foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						field.SetValue(part, Remap(field.GetValue(part), map));
			WakeTree(copy);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(source.name) { active = source.active };
			map[source] = g;
			map[source.transform] = g.transform;
			g.transform.SetParent(parent);
			g.transform.localPosition = source.transform.localPosition;
			g.transform.eulerAngles = source.transform.eulerAngles;
			g.transform.localScale = source.transform.localScale;
			((RectTransform)g.transform).sizeDelta = ((RectTransform)source.transform).sizeDelta;
			foreach (var part in source.components.Skip(1))
			{
				var partCopy = (Component)part.ShallowCopy();
				partCopy.OnCloned();
				g.Attach(partCopy);
				map[part] = partCopy;
			}
			foreach (var child in source.transform.children.ToArray())
				CloneTree(child.gameObject, g.transform, map);
			return g;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out var mapped))
				return mapped;
			if (value is Object[] array && array.Any(e => e is not null && map.ContainsKey(e)))
			{
				var copy = (Object[])array.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy[i] = (Object)Remap(copy[i], map);
				return copy;
			}
			return value;
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, string methodName, IEnumerator body)
		{
			var routine = new Coroutine { owner = owner, methodName = methodName };
			routine.stack.Push(body);
			routines.Add(routine);
			Advance(routine);
			return routine;
		}

		internal static void StopRoutines(MonoBehaviour owner, string methodName)
		{
			foreach (var r in routines)
				if (ReferenceEquals(r.owner, owner) && r.methodName == methodName)
					r.done = true;
		}

		/// <summary>Runs a coroutine to its next yield: null waits a frame, WaitForSeconds waits that
		/// long, an IEnumerator runs as a nested coroutine.</summary>
		static void Advance(Coroutine r)
		{
			while (!r.done)
			{
				var top = r.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogError($"{e.GetType().Name}: {e.Message} in coroutine {r.methodName}");
					r.done = true;
					return;
				}
				if (!more)
				{
					r.stack.Pop();
					r.done = r.stack.Count == 0;
					continue;
				}
				if (top.Current is IEnumerator inner)
				{
					r.stack.Push(inner);
					continue;
				}
				r.frame = frameCount;
				r.wakeAt = top.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
				return;
			}
		}

		internal static void Repeat(MonoBehaviour owner, string methodName, float time, float rate) =>
			repeats.Add((owner, methodName, rate, Time.time + time));
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>The scene is swapped at the end of the current frame.</summary>
		public static void LoadScene(string sceneName) => Player.RequestLoad(sceneName);
	}
}
