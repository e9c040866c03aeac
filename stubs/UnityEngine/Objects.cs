// Stand-in for Unity's object model: Object, GameObject, Component, Transform, RectTransform,
// Behaviour, MonoBehaviour, RequireComponent and the coroutine yields. The life cycle and the scene
// behind them are run by Player (Player.cs), as Unity's player runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Objects are compared to null by their destroyed flag, a component's name is its game
	/// object's, and Player carries out the instantiation, destruction, waking and coroutine runs
	/// that these classes ask for.
	/// </summary>
	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public string name
		{
			get => this is Component c ? c.gameObject.name : objectName;
			set { if (this is Component c) c.gameObject.name = value; else objectName = value; }
		}

		/// <summary>A destroyed object compares equal to null, as in Unity.</summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o != null;
		public override bool Equals(object other) => other is Object o ? this == o : other is null && this == null;
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => $"{name} ({GetType().FullName})";

		internal Object ShallowCopy() => (Object)MemberwiseClone();

		public static T Instantiate<T>(T original) where T : Object => (T)Player.Clone(original);

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T clone = Instantiate(original);
			Transform t = clone is GameObject g ? g.transform : ((Component)(Object)clone).transform;
			t.position = position;
			t.eulerAngles = rotation.eulerAngles;
			return clone;
		}

		/// <summary>
		/// The object and its whole hierarchy are marked destroyed at once in this stub; Unity
		/// destroys them only after the current Update loop.
		/// </summary>
		public static void Destroy(Object obj) => Player.Destroy(obj);

		public static void DontDestroyOnLoad(Object target) => Player.Keep(target is Component c ? c.gameObject : (GameObject)target);

		/// <summary>
		/// In this stub, inactive objects and disabled components can also be returned; Unity's
		/// FindObjectOfType skips inactive objects.
		/// </summary>
		public static T FindObjectOfType<T>() where T : Object =>
			Player.Objects.SelectMany(g => g.components).OfType<T>().FirstOrDefault();
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, asset, keep;

		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new RectTransform();
			Attach(transform);
			Player.Register(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// No OnEnable or OnDisable is sent here, unlike Unity; turning an object on only wakes
		/// scripts that have not yet had Awake.
		/// </summary>
		public void SetActive(bool value)
		{
			active = value;
			if (value)
				Player.WakeTree(this);
		}

		public T GetComponent<T>()
		{
			foreach (var c in components)
				if (c is T found && !c.destroyed)
					return found;
			return default(T);
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		/// <summary>Adds the components that [RequireComponent] asks for first, then wakes the new one
		/// when the object is active (not while the host is still building the scene).</summary>
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!components.Any(need.m_Type0.IsInstanceOfType))
					AddComponent(need.m_Type0);
			var component = (Component)Activator.CreateInstance(type);
			Attach(component);
			Player.Wake(this);
			return component;
		}

		internal void Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
		}

		/// <summary>Calls the method on every script of this object; logs an error when none has it.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (var script in components.OfType<MonoBehaviour>().ToArray())
				received |= Player.Call(script, methodName, value);
			if (!received)
				Debug.LogError($"SendMessage {methodName} has no receiver!");
		}

		public static GameObject Find(string name) =>
			Player.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();

		/// <summary>Clears the engine's own state of a component copied by Instantiate.</summary>
		internal virtual void OnCloned() { }
	}

	/// <summary>Positions add up through the parents; rotation and scale stay the object's own.</summary>
	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 eulerAngles { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent
		{
			get => parentTransform;
			set => SetParent(value);
		}

		public void SetParent(Transform newParent)
		{
			Vector3 world = position;
			parentTransform?.children.Remove(this);
			parentTransform = newParent;
			newParent?.children.Add(this);
			position = world;
		}

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle));

		/// <summary>
		/// In this stub, relativeTo is ignored and the angles are added to the Euler angles; Unity
		/// composes the rotation in local or world space.
		/// </summary>
		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
		{
			Vector3 e = eulerAngles + eulers;
			eulerAngles = new Vector3(Wrap(e.x), Wrap(e.y), Wrap(e.z));
		}

		/// <summary>Turns the object so that its forward (z) axis points at the point.</summary>
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude < 1e-10f)
				return;
			float yaw = Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg;
			float pitch = -Mathf.Atan2(d.y, Mathf.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg;
			eulerAngles = new Vector3(Wrap(pitch), Wrap(yaw), 0f);
		}

		static float Wrap(float a) => a - 360f * Mathf.FloorToInt(a / 360f);
	}

	/// <summary>Every object's transform is one; rect is centred on the pivot and sized by sizeDelta.</summary>
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
		public Rect rect => new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y);
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		internal override void OnCloned() { awoken = started = false; }

		public Coroutine StartCoroutine(string methodName)
		{
			var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (method == null)
			{
				Debug.LogError($"Coroutine '{methodName}' couldn't be started!");
				return null;
			}
			return Player.StartRoutine(this, methodName, (IEnumerator)method.Invoke(this, null));
		}

		public Coroutine StartCoroutine(IEnumerator routine) => Player.StartRoutine(this, null, routine);

		public void StopCoroutine(string methodName) => Player.StopRoutines(this, methodName);

		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Player.Repeat(this, methodName, time, repeatRate);
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal float wakeAt;
		internal int frame;
		internal bool done;
	}
}
