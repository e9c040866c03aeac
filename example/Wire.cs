// Wiring for the example's placeholder scenes: objects with a script, children, and placeholders
// for the public fields that a scene leaves unassigned.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static class Wire
	{
		/// <summary>A new object named name (at its parent's place when given) with the script added.</summary>
		public static T Add<T>(string name, Transform parent = null) where T : Component
		{
			var g = Child(name, parent);
			return g.GetComponent<T>() ?? g.AddComponent<T>();
		}

		public static GameObject Child(string name, Transform parent = null)
		{
			var g = new GameObject(name);
			g.transform.SetParent(parent);
			g.transform.localPosition = Vector3.zero;
			return g;
		}

		/// <summary>Gives each unassigned public GameObject, Text, Image, Camera or Transform field of
		/// the script a placeholder named after the field, under the script's object. Images get a
		/// bar's size so that they can shrink.</summary>
		public static T Fill<T>(T script) where T : Component
		{
			foreach (var field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (field.GetValue(script) is Object o && o != null)
					continue;
				var type = field.FieldType;
				if (type == typeof(GameObject))
					field.SetValue(script, Child(field.Name, script.transform));
				else if (type == typeof(Transform))
					field.SetValue(script, Child(field.Name, script.transform).transform);
				else if (type == typeof(Text) || type == typeof(Camera))
					field.SetValue(script, Child(field.Name, script.transform).AddComponent(type));
				else if (type == typeof(Image))
				{
					var image = Child(field.Name, script.transform).AddComponent<Image>();
					image.rectTransform.sizeDelta = new Vector2(200f, 20f);
					field.SetValue(script, image);
				}
			}
			return script;
		}

		/// <summary>count placeholders named name0, name1, ... (or numbered from first) under parent.</summary>
		public static GameObject[] Many(string name, int count, Transform parent, int first = 0)
		{
			var all = new GameObject[count];
			for (int i = 0; i < count; i++)
				all[i] = Child(name + (first + i), parent);
			return all;
		}
	}
}
