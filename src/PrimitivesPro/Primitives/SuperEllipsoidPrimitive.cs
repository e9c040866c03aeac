/*
 * Builds a superellipsoid from a latitude–longitude grid. Each grid point raises the cosines and
 * sines of its two angles to the powers n1 and n2, keeping their signs through RPower, and then
 * scales them by width, height and length. Both pole rows collapse to single points, and the last
 * column repeats the first to form a UV seam. In face mode vertices are split and Unity computes
 * normals. Otherwise normals come from MeshUtils.ComputeVertexNormals, with the seam column made
 * to match column 0.
 */
using System.Diagnostics;
using UnityEngine;

namespace PrimitivesPro.Primitives
{
	public class SuperEllipsoidPrimitive : Primitive 
	{
        public static float GenerateGeometry(Mesh mesh, float width, float height, float length, int segments, float n1, float n2, NormalsType normalsType, PivotPosition pivotPosition)
        {                     
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            width    = Mathf.Clamp(width,    0.0f,  100f);
            length   = Mathf.Clamp(length,   0.0f,  100f);
            height   = Mathf.Clamp(height,   0.0f,  100f);
            segments = Mathf.Clamp(segments, 1,     100);
            n1       = Mathf.Clamp(n1,       0.01f, 5f);
            n2       = Mathf.Clamp(n2,       0.01f, 5f);

            mesh.Clear();

            // The input becomes 4·segments + 4 columns with half as many rows, so an input of 1
            // gives 8 columns and 4 rows of cells.
            segments    = (segments * 4) - 1;
            segments   += 5;

            // Source: http://en.wikipedia.org/wiki/Superellipsoid
            int   vertexCount  = (((segments+1)) * (segments/2 + 1));
            int   triangleCount = ((segments)*(segments/2))*6;

            if (normalsType == NormalsType.Face) vertexCount = triangleCount;

            // Vertex mode fails above an input of 85 (86 gives 349 × 175 = 61075 vertices). Face
            // mode fails above 34, since triangleCount is 48·(input+1)² and 35 gives 62208.
            if (vertexCount > 60000)
            {
                UnityEngine.Debug.LogError("Too much vertices!");
                return 0f;
            }
            
            Vector3[] vertices  = new Vector3[vertexCount];
            Vector2[] uv        = new Vector2[vertexCount];
            int[]     triangles = new int[triangleCount];

            Vector3 offset = Vector3.zero;
            switch (pivotPosition)
            {
                case PivotPosition.Botttom: offset = new Vector3(0.0f, height, 0.0f); break;
                case PivotPosition.Top:     offset = new Vector3(0.0f, -height, 0.0f); break;
                case PivotPosition.Center:  offset = Vector3.zero; break;
            }

            for (int v = 0; v <= (segments/2); ++v)
            {
                for (int u = 0; u <= segments; ++u)
                {
                    int index = (v*(segments+1)) + u;

                    // u2 sweeps 0 to 2π and v2 sweeps -π/2 to π/2; cell (v, u) is stored at index
                    // v·(segments+1) + u.
                    float u2 = u * 2.0f * Mathf.PI / segments;
                    float v2 = -Mathf.PI/2.0f + Mathf.PI * v / (segments/2.0f);

                    vertices[index].x = RPower(Mathf.Cos(v2), n1) * RPower(Mathf.Cos(u2), n2) * width;
                    vertices[index].z = RPower(Mathf.Cos(v2), n1) * RPower(Mathf.Sin(u2), n2) * length;
                    vertices[index].y = RPower(Mathf.Sin(v2), n1) * height;

                    // UV u is the final point's azimuth wrapped into [0, 1), and UV v is its
                    // elevation mapped to 0..1, so the UVs follow the shape rather than the grid
                    // angles.
                    uv[index].x = Mathf.Atan2(vertices[index].z, vertices[index].x) / (Mathf.PI * 2.0f);
                    if (uv[index].x < 0f) uv[index].x = 1f + uv[index].x;

                    uv[index].y = 0.5f + Mathf.Atan2(vertices[index].y, Mathf.Sqrt(vertices[index].x*vertices[index].x + vertices[index].z*vertices[index].z)) / Mathf.PI;

                    // The pole rows are forced to ±height. The top pole takes u from the row below
                    // it, and the bottom pole's u is filled in after this loop.
                    if (v == 0) 
                    {
                        vertices [index].x = 0.0f;
                        vertices [index].y = -height;
                        vertices [index].z = 0.0f;
                        uv[index].y = 0f;
                        uv[index].x = 0f;
                    }
                            
                    if (v == (segments/2)) 
                    {
                        vertices [index].x = 0.0f;
                        vertices [index].y = height;
                        vertices [index].z = 0.0f;
                        uv[index].y = 1f;
                        uv[index].x = uv[(v-1)*(segments+1) + u].x;
                    }
                            
                    // The seam column copies x and z from column 0 so the surface closes, but it
                    // keeps u = 1 against column 0's 0.
                    if (u == segments) 
                    {
                        vertices [index].x = vertices [v*(segments+1)].x;
                        vertices [index].z = vertices [v*(segments+1)].z;
                        uv[index].x = 1f;
                    }

                    vertices[index] += offset;
                }
            }

            // Row 0, the bottom pole, takes its u from row 1 directly above it.
            for (int v = 0; v <= segments; ++v)
            {
                int index = (segments+1) + v;
                uv[v].x = uv[index].x;
            }
        
            int attrib = 0;
            for (int v = 0; v < (segments/2); ++v)
            {            
                for (int u = 0; u < segments; ++u)
                {
                    // p1 and p2 lie on row v, and p4 and p3 on row v+1; both triangles share the
                    // p1–p3 diagonal.
                    int p1 = (v*(segments+1)) + u;
                    int p2 = (v*(segments+1)) + (u+1);
                    int p3 = ((v+1)*(segments+1)) + (u+1);
                    int p4 = ((v+1)*(segments+1)) + u;

                    triangles [attrib]   = p3;
                    triangles [attrib+1] = p2;
                    triangles [attrib+2] = p1;

                    triangles [attrib+3] = p4;
                    triangles [attrib+4] = p3;				
                    triangles [attrib+5] = p1;
                    attrib += 6;
                }
            }

            if (normalsType == NormalsType.Face)
            {
                MeshUtils.DuplicateSharedVertices(ref vertices, ref uv, triangles, -1);
            }

            mesh.vertices  = vertices;				
            mesh.uv        = uv;				
            mesh.triangles = triangles;

            if (normalsType == NormalsType.Vertex)
            {
                Vector3[] normals;
                MeshUtils.ComputeVertexNormals(vertices, triangles, out normals);

                // Seam vertices share positions with column 0, so they also get column 0's
                // normals; the top pole row is left out.
                for (int v = 0; v < (segments/2); ++v)
                {    
                    int i1 = (v*(segments+1));
                    int i2 = (v*(segments+1)) + segments;
                    normals[i2] = normals[i1];
                }

                mesh.normals = normals;
            }
            else
            {
                mesh.RecalculateNormals();
            }

            mesh.RecalculateBounds();
            MeshUtils.CalculateTangents(mesh);
            mesh.Optimize();

            stopwatch.Stop();
            return stopwatch.ElapsedMilliseconds;
		}

        /// <summary>
        /// Raises |v| to the power n and restores the sign, so RPower(-0.5, 2) is -0.25, and
        /// Mathf.Pow never receives a negative base.
        /// </summary>
        private static float RPower(float v, float n)
        {
            return (v >= 0.0f) ? Mathf.Pow(v,n) : -Mathf.Pow(-v,n);
        }
    }
}
