/*
 * Helpers for the generators: unshared vertices for flat faces, normals and tangents.
 */
using UnityEngine;

namespace PrimitivesPro
{
    public static class MeshUtils
    {
        // Gives each of the first count triangle corners (all with -1) a vertex and uv of its own,
        // at the corner's place in the index list, growing the arrays when they are too short.
        public static void DuplicateSharedVertices(ref Vector3[] vertices, ref Vector2[] uv, int[] triangles, int count)
        {
            if (count == -1)
                count = triangles.Length;

            int size = count > vertices.Length ? count : vertices.Length;
            Vector3[] newVertices = new Vector3[size];
            Vector2[] newUV       = new Vector2[size];

            for (int i = 0; i < count; i++)
            {
                newVertices[i] = vertices[triangles[i]];
                newUV[i]       = uv[triangles[i]];
                triangles[i]   = i;
            }

            vertices = newVertices;
            uv       = newUV;
        }

        // Unit normal of each vertex from the triangles around it, as Mesh.RecalculateNormals makes it.
        public static void ComputeVertexNormals(Vector3[] vertices, int[] triangles, out Vector3[] normals)
        {
            Mesh mesh = new Mesh();
            mesh.vertices  = vertices;
            mesh.triangles = triangles;
            mesh.RecalculateNormals();
            normals = mesh.normals;
        }

        // Unit normal of triangle a, b, c (the side it faces in Unity's clockwise winding).
        public static Vector3 ComputePolygonNormal(Vector3 a, Vector3 b, Vector3 c)
        {
            return Vector3.Cross(b - a, c - a).normalized;
        }

        // Per-vertex tangents along the u direction of the uv map, made perpendicular to the normal;
        // w is -1 where the v direction runs against normal x tangent (a mirrored map), else 1.
        public static void CalculateTangents(Mesh mesh)
        {
            Vector3[] vertices  = mesh.vertices;
            Vector3[] normals   = mesh.normals;
            Vector2[] uv        = mesh.uv;
            int[]     triangles = mesh.triangles;

            Vector3[] uDir = new Vector3[vertices.Length];
            Vector3[] vDir = new Vector3[vertices.Length];

            for (int i = 0; i < triangles.Length; i += 3)
            {
                int i1 = triangles[i];
                int i2 = triangles[i+1];
                int i3 = triangles[i+2];

                Vector3 e1 = vertices[i2] - vertices[i1];
                Vector3 e2 = vertices[i3] - vertices[i1];
                Vector2 w1 = uv[i2] - uv[i1];
                Vector2 w2 = uv[i3] - uv[i1];

                float det = w1.x * w2.y - w2.x * w1.y;
                if (det == 0f)
                    continue;

                Vector3 s = (e1 * w2.y - e2 * w1.y) / det;
                Vector3 t = (e2 * w1.x - e1 * w2.x) / det;

                uDir[i1] += s; uDir[i2] += s; uDir[i3] += s;
                vDir[i1] += t; vDir[i2] += t; vDir[i3] += t;
            }

            Vector4[] tangents = new Vector4[vertices.Length];

            for (int i = 0; i < vertices.Length; i++)
            {
                Vector3 n = normals[i];
                Vector3 t = (uDir[i] - n * Vector3.Dot(n, uDir[i])).normalized;
                float   w = (Vector3.Dot(Vector3.Cross(n, t), vDir[i]) < 0f) ? -1f : 1f;
                tangents[i] = new Vector4(t.x, t.y, t.z, w);
            }

            mesh.tangents = tangents;
        }
    }
}
