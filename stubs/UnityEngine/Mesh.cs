// Stand-in for Unity's Mesh: keeps the arrays it is given, refuses triangles that point past its
// vertices (as Unity does), and computes its normals from its triangles.
namespace UnityEngine
{
	public class Mesh : Object
	{
		int[] tris = new int[0];

		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Vector4[] tangents { get; set; } = new Vector4[0];

		public int[] triangles
		{
			get => tris;
			set
			{
				foreach (int t in value)
					if ((uint)t >= (uint)vertices.Length)
					{
						Debug.LogError("Failed setting triangles. Some indices are referencing out of bounds vertices. IndexCount: " + value.Length + ", VertexCount: " + vertices.Length);
						return;
					}
				tris = value;
			}
		}

		public void Clear()
		{
			vertices = new Vector3[0];
			normals = new Vector3[0];
			uv = new Vector2[0];
			tangents = new Vector4[0];
			tris = new int[0];
		}

		/// <summary>Each vertex gets the normalised sum of the (area-weighted) normals of its triangles.</summary>
		public void RecalculateNormals()
		{
			var n = new Vector3[vertices.Length];
			for (int i = 0; i + 2 < tris.Length; i += 3)
			{
				Vector3 a = vertices[tris[i]];
				Vector3 f = Vector3.Cross(vertices[tris[i + 1]] - a, vertices[tris[i + 2]] - a);
				n[tris[i]] += f;
				n[tris[i + 1]] += f;
				n[tris[i + 2]] += f;
			}
			for (int i = 0; i < n.Length; i++) n[i].Normalize();
			normals = n;
		}

		// Nothing here reads a mesh's bounds, so there are none to compute.
		public void RecalculateBounds() { }

		// Unity reorders the data for the GPU; the shape is unchanged, so nothing to do here.
		public void Optimize() { }
	}
}
