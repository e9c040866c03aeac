// The PrimitivesPro generators make whole meshes, placed by their pivot, and refuse too many
// vertices.
using System;
using System.IO;
using System.Linq;
using PrimitivesPro;
using PrimitivesPro.Primitives;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class PrimitivesTests
	{
		/// <summary>
		/// Each generator fills the given mesh for one normals type and pivot; its float result is
		/// not used. Item 1, the 270° spherical cone, is left out of the flat-normal check by
		/// comparing delegate references, so moving it would change which generator is skipped.
		/// </summary>
		static readonly Func<Mesh, NormalsType, PivotPosition, float>[] generators =
		{
			(m, n, p) => SpherePrimitive.GenerateGeometry(m, 2f, 12, 0.5f, 0.5f, 90f, n, p),
			(m, n, p) => SphericalConePrimitive.GenerateGeometry(m, 1f, 12, 270f, n, p),
			(m, n, p) => TorusPrimitive.GenerateGeometry(m, 2f, 0.5f, 16, 8, 90f, n, p),
			(m, n, p) => TorusKnotPrimitive.GenerateGeometry(m, 2f, 0.3f, 32, 6, 2, 3, n, p),
			(m, n, p) => SuperEllipsoidPrimitive.GenerateGeometry(m, 1f, 2f, 1f, 8, 0.5f, 1f, n, p),
			// A 360° cone is a whole sphere with no cap.
			(m, n, p) => SphericalConePrimitive.GenerateGeometry(m, 1f, 12, 360f, n, p),
		};

		[Fact]
		public void EveryGeneratorMakesACompleteMeshWithFlatFaceNormalsForEachPivot()
		{
			// Every generator is run with every value of both enums, so a newly added enum value
			// is tested automatically.
			foreach (var generate in generators)
				foreach (NormalsType normals in Enum.GetValues(typeof(NormalsType)))
					foreach (PivotPosition pivot in Enum.GetValues(typeof(PivotPosition)))
					{
						var mesh = new Mesh();
						generate(mesh, normals, pivot);
						int count = mesh.vertices.Length;
						Assert.True(count > 0 && mesh.triangles.Length > 0);
						// Each triangle index must point at an existing vertex. Normals, UVs and
						// tangents must have one entry per vertex.
						Assert.All(mesh.triangles, t => Assert.InRange(t, 0, count - 1));
						Assert.Equal(count, mesh.normals.Length);
						Assert.Equal(count, mesh.uv.Length);
						Assert.Equal(count, mesh.tangents.Length);
						// Only vertices used by triangles count, so a stray unused vertex cannot
						// shift the bounds checked below.
						var used = mesh.triangles.Select(t => mesh.vertices[t]).ToArray();
						// A Botttom pivot puts the lowest used vertex at y = 0 (to 3 decimals) and
						// needs the shape to rise above 0.5.
						if (pivot == PivotPosition.Botttom)
						{
							Assert.Equal(0f, used.Min(v => v.y), 3);
							Assert.True(used.Max(v => v.y) > 0.5f);
						}
						// The spherical cone's cap is a fan around one shared vertex, so only its sides are flat.
						if (normals == NormalsType.Face && generate != generators[1])
							for (int t = 0; t < mesh.triangles.Length; t += 3)
							{
								// Triangles are read three indices at a time. With face normals
								// all three corners must carry the same normal, which means
								// corners are not shared between faces.
								var n = mesh.normals[mesh.triangles[t]];
								Assert.Equal(n, mesh.normals[mesh.triangles[t + 1]]);
								Assert.Equal(n, mesh.normals[mesh.triangles[t + 2]]);
							}
					}
		}

		static Mesh Sphere(NormalsType normals, PivotPosition pivot)
		{
			var mesh = new Mesh();
			// Radius 2 is borne out below: with a Center pivot y spans −2 to 2. A Botttom pivot
			// moves it up by 2, to 0–4, and a Top pivot puts the highest point at 0.
			SpherePrimitive.GenerateGeometry(mesh, 2f, 16, 0f, 0f, 0f, normals, pivot);
			return mesh;
		}

		[Fact]
		public void WholeSphereSpansItsDiameterFromThePivot()
		{
			var center = Sphere(NormalsType.Vertex, PivotPosition.Center).vertices;
			Assert.Equal(-2f, center.Min(v => v.y), 3);
			Assert.Equal(2f, center.Max(v => v.y), 3);
			var bottom = Sphere(NormalsType.Vertex, PivotPosition.Botttom).vertices;
			Assert.Equal(0f, bottom.Min(v => v.y), 3);
			Assert.Equal(4f, bottom.Max(v => v.y), 3);
			var top = Sphere(NormalsType.Vertex, PivotPosition.Top).vertices;
			Assert.Equal(0f, top.Max(v => v.y), 3);
		}

		[Fact]
		public void SphereVertexNormalsAreSmoothUnits()
		{
			var smooth = Sphere(NormalsType.Vertex, PivotPosition.Center);
			// Distinct leaves each used vertex index once, so every used vertex is checked a
			// single time.
			var used = smooth.triangles.Distinct().ToArray();
			// Each normal must have length 1 to 3 decimals.
			Assert.All(used, i => Assert.Equal(1f, smooth.normals[i].magnitude, 3));
			// On a sphere about its centre a smooth normal points along the position.
			Assert.All(used, i => Assert.True(Vector3.Dot(smooth.normals[i], smooth.vertices[i].normalized) > 0.99f));
		}

		[Fact]
		public void TorusWithTooManyVerticesLogsAnErrorAndLeavesTheMeshEmpty()
		{
			var mesh = new Mesh();
			// Filling the mesh first means the empty result later proves the failing call cleared
			// it, not that it was never filled.
			TorusPrimitive.GenerateGeometry(mesh, 2f, 0.5f, 16, 8, 0f, NormalsType.Vertex, PivotPosition.Center);
			// Console output is swapped for a StringWriter to catch the error, and the finally
			// block puts the old writer back even if generation throws.
			var console = Console.Out;
			var output = new StringWriter();
			Console.SetOut(output);
			try
			{
				// 250 by 100 segments is over the vertex limit, while 16 by 8 above is not.
				TorusPrimitive.GenerateGeometry(mesh, 2f, 0.5f, 250, 100, 0f, NormalsType.Face, PivotPosition.Center);
			}
			finally
			{
				Console.SetOut(console);
			}
			Assert.Contains("ERROR: Too much vertices!", output.ToString());
			Assert.Empty(mesh.vertices);
			Assert.Empty(mesh.triangles);
		}
	}
}
