// Stand-in for the Unity components and assets that the game's scripts touch: Camera, AudioSource,
// AudioClip, Collider, WheelCollider, Renderer, MeshRenderer, Material, Texture2D, and the UI's
// Text and Image. Nothing is drawn or heard: a played sound prints a line.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Camera : Behaviour { }

	public sealed class AudioClip : Object { }

	public sealed class AudioSource : Behaviour
	{
		public float volume { get; set; } = 1f;
		public AudioClip clip { get; set; }
		public void PlayOneShot(AudioClip clip) => Debug.Log($"Sound: {(clip == null ? "none" : clip.name)}");
	}

	public class Collider : Component { }

	public sealed class WheelCollider : Collider
	{
		public float suspensionDistance { get; set; }
	}

	public class Texture : Object { }

	public sealed class Texture2D : Texture { }

	public sealed class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Material(string name) { this.name = name; }

		public Material(Material source)
		{
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
		}

		public Color color
		{
			get => GetColor("_Color");
			set => SetColor("_Color", value);
		}

		public void SetColor(string propertyName, Color value) => colors[propertyName] = value;
		public Color GetColor(string propertyName) => colors.TryGetValue(propertyName, out var c) ? c : Color.white;
	}

	public class Renderer : Component
	{
		bool instanced;
		public Material[] sharedMaterials { get; set; } = new Material[0];

		/// <summary>The first read swaps the shared materials for this object's own copies, named
		/// "&lt;name&gt; (Instance)", as Unity does; later reads give the same copies.</summary>
		public Material[] materials
		{
			get
			{
				if (!instanced)
				{
					sharedMaterials = Array.ConvertAll(sharedMaterials, m => new Material(m) { name = m.name + " (Instance)" });
					instanced = true;
				}
				return (Material[])sharedMaterials.Clone();
			}
		}

		internal override void OnCloned() { instanced = false; }
	}

	public sealed class MeshRenderer : Renderer { }
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public RectTransform rectTransform => (RectTransform)transform;
	}

	public sealed class Text : Graphic
	{
		public string text { get; set; } = "";
	}

	public sealed class Image : Graphic { }
}
