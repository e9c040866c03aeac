/*
 * Builds a spherical sector: the lower part of a sphere, closed by a cone surface that runs from
 * the cut ring to the sphere centre. It uses the sphere generator's ring layout and cut search,
 * but the cap fan meets at the centre instead of forming a flat disc. Buffers are sized first,
 * then the curved surface is filled from the bottom pole. The cone surface is appended after an
 * optional vertex split for face normals. It returns the elapsed milliseconds, or 0 when the
 * vertex limit is passed.
 */
using System.Diagnostics;
using UnityEngine;

namespace PrimitivesPro.Primitives
{
	public class SphericalConePrimitive : Primitive 
	{
        public static float GenerateGeometry(Mesh mesh, float radius, int segments, float coneAngle, NormalsType normalsType, PivotPosition pivotPosition)
		{			 
		    Stopwatch stopwatch = new Stopwatch();
			stopwatch.Start();

            radius      = Mathf.Clamp(radius,      0.0f, 100f);
            segments    = Mathf.Clamp(segments,    4,    100);
            coneAngle   = Mathf.Clamp(coneAngle,   0f,   360f);
            // coneAngle becomes the sphere's cut fraction: 360 gives 0, which cuts nothing, and
            // 180 gives 0.5, so hemisphereMin is 0 and only rings at or below the centre are kept.
            float hemisphere = 1.0f - (coneAngle / 360f);

            mesh.Clear();

            int n = segments-1;    						
            int m = segments;    						
 
            float hemisphereMin = -1.0f + (hemisphere * 2.0f);
            // Ring 0 has cosine 1, which is never below hemisphereMin, so at least one ring is
            // always kept.
            int   hIndex        = n;

            float stepN = 1.0f / (n-1);
            float stepM = 1.0f / (m-1);

            for (int i=0; i<n; i++)
            {				
                float sin = Mathf.Cos (-Mathf.PI * 2.0f + Mathf.PI * i * stepN);

                if (sin < hemisphereMin)
                {
                    hIndex      = i;
                    break;
                }
            }

            int vertexCount = 0;
            int triangleCount = hIndex * m * 6;
            int poleM = segments + 1;
            int poleTriangles = segments*3;

            if (hIndex == n) 
                triangleCount -= (m * 3);

            if (normalsType == NormalsType.Vertex)
                vertexCount = (hIndex+1) * (m+1);
            else
                vertexCount = triangleCount;

            if (hIndex == n)
                vertexCount -= (m+1);

            // Offsets refer to the full sphere. Bottom moves the bottom pole to y 0, Top moves
            // height radius to 0, and Center keeps the sphere centre, which is also the cone apex,
            // at 0.
            Vector3 pivotOffset = Vector3.zero;            
            switch (pivotPosition)
            {
                case PivotPosition.Botttom: pivotOffset = new Vector3(0.0f, radius, 0.0f); break;
                case PivotPosition.Top:     pivotOffset = new Vector3(0.0f, -radius, 0.0f); break;                
                case PivotPosition.Center:  pivotOffset = Vector3.zero; break;
            }

            // mesh.Clear has already run, so a failure leaves the mesh empty and returns 0.
            if (vertexCount + poleM > 60000) 
            {
                UnityEngine.Debug.LogError("Too much vertices!");
                return 0f;
            }
            
            Vector3[] vertices  = new Vector3 [vertexCount + poleM];				
            Vector3[] normals   = new Vector3 [vertexCount + poleM];		
            Vector2[] uv        = new Vector2 [vertexCount + poleM];				
            int[]     triangles = new int     [triangleCount + poleTriangles];
            int vi = 0;				
            int ti = 0;				

            // The curved surface uses the sphere's layout: ring j sits at height
            // -cos(πj/(n-1))·radius, and column i at angle 2πi/(m-1).
            for (int j=0; j<hIndex; j++) 
            {
                float sinLocal = -Mathf.Cos (-Mathf.PI * 2.0f + Mathf.PI * j * stepN);							
                float cosLocal = Mathf.Sin (Mathf.PI * j * stepN);

                for (int i=0; i<m; i++) 
                {
                    float sinInner = Mathf.Sin (Mathf.PI * 2.0f * i * stepM) * cosLocal;
                    float cosInner = Mathf.Cos (Mathf.PI * 2.0f * i * stepM) * cosLocal;

                    vertices [vi]    = new Vector3(sinInner, sinLocal, cosInner) * radius + pivotOffset;
                    normals  [vi]    = new Vector3(sinInner, sinLocal, cosInner);
                    uv       [vi]    = new Vector2(1f - (i * stepM), j*stepN);

                    if (j < hIndex-1 && i < m-1) 
                    {
                        triangles [ti + 5] = ((j+1) * m) + i;
                        triangles [ti + 4] = (j * m) + (i+1);
                        triangles [ti + 3] = (j * m) + i;

                        triangles [ti + 2] = ((j+1) * m) + (i+1);
                        triangles [ti + 1] = (j * m) + (i+1);				
                        triangles [ti] = ((j+1) * m) + i;
                        ti+=6; 
                    }

                    vi++;
                }				
            }

            int vhi = vi;

            if (hIndex < n)
            {
                // In face mode the first ti indices are split, and the cone surface then starts at
                // index ti.
                if (normalsType == NormalsType.Face)
                {
                    MeshUtils.DuplicateSharedVertices(ref vertices, ref uv, triangles, ti);
                    vhi = ti;
                }

                int cl = vhi;
                vi  = vhi;
                // hn and hb are the height ratio and horizontal ratio of the top kept ring; the
                // cone rim copies that ring's positions.
                float hn     = -Mathf.Cos(-Mathf.PI * 2.0f + Mathf.PI * (hIndex-1) * stepN);
                float hb     = Mathf.Sin(Mathf.PI * (hIndex-1) * stepN);

                int first = 0;

                for (int i=0; i<m; i++) 
                {
                    float sx = Mathf.Sin(2.0f * Mathf.PI * i * stepM) * hb;
                    float sz = Mathf.Cos(2.0f * Mathf.PI * i * stepM) * hb;

                    Vector3 p = new Vector3(sx, hn, sz);
                    vertices [vi] = p * radius + pivotOffset;

                    // Each rim normal is the negated MeshUtils.ComputePolygonNormal of the apex
                    // (pivotOffset), this vertex and the previous one. The first vertex has no
                    // predecessor, so its normal is set once the last vertex is reached, from the
                    // apex, itself and its successor, without negation.
                    if (i > 0)
                    {
                        normals [vi] = -MeshUtils.ComputePolygonNormal(pivotOffset, vertices[vi], vertices[vi-1]);
                        if (i == m-1) normals[first] = MeshUtils.ComputePolygonNormal(pivotOffset, vertices[first], vertices[first+1]);
                    }
                    else
                    {
                        first = vi;
                    }
                    
                    Vector2 v1 = new Vector2(p.x*0.5f, p.z*0.5f);
                    Vector2 v2 = new Vector2(0.5f, 0.5f);
                    uv[vi] = v2+v1;

                    vi++;
                }

                // The apex sits at the sphere centre, with an upward normal and the centre UV.
                vertices [vi] = pivotOffset;
                normals [vi] = new Vector3(0.0f, 1.0f, 0.0f);
                uv[vi] = new Vector2(0.5f, 0.5f);
                vi++;

                // This is a fan of n triangles from the apex (vi - 1) across neighbouring rim
                // vertices. The last triangle wraps to cl, since rim vertex m-1 repeats the first
                // position.
                for (int i=0; i<n; i++) 
                {
                    triangles [ti+2] = vhi;
                    triangles [ti+1] = vi - 1;

                    if (i == n-1) 
                    {
                        triangles [ti] = cl;
                    }
                    else
                    {
                        triangles [ti] = vhi + 1;
                    }
                    
                    ti += 3; 

                    vhi++;
                }

            }
            else if (normalsType == NormalsType.Face)
            {
                MeshUtils.DuplicateSharedVertices(ref vertices, ref uv, triangles, ti);
            }

            mesh.vertices  = vertices;				
            mesh.uv        = uv;				
            mesh.triangles = triangles;

            // In vertex mode the rim normals computed above are used; face mode recomputes all
            // normals.
            if (normalsType == NormalsType.Face)
                mesh.RecalculateNormals();
            else
                mesh.normals = normals;

            mesh.RecalculateBounds();
            MeshUtils.CalculateTangents(mesh);
            mesh.Optimize();

            stopwatch.Stop();
            return stopwatch.ElapsedMilliseconds;
        }
    }
}
