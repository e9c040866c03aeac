/*
 * Builds a UV sphere into a Unity mesh, optionally cut at a height, and closes the cut either with
 * a flat cap or, when innerRadius is set, with an inner shell joined to the outer one by a flat
 * rim. GenerateGeometry clamps its inputs and finds how many latitude rings lie below the cut. It
 * then sizes every buffer up front, fills the rings from the bottom pole upward and appends the
 * closing geometry after them. It returns the build time in milliseconds, or 0 when the vertex
 * limit is passed.
 */
using System.Diagnostics;
using UnityEngine;

namespace PrimitivesPro.Primitives
{
	public class SpherePrimitive : Primitive 
	{
		public static float GenerateGeometry(Mesh mesh, float radius, int segments, float hemisphere, float innerRadius, float slice, NormalsType normalsType, PivotPosition pivotPosition)
		{			
		    Stopwatch stopwatch = new Stopwatch();
			stopwatch.Start();

		    radius      = Mathf.Clamp(radius,      0.0f, 100f);
            // A minimum of 4 keeps n-1 at 2 or more, so stepN never divides by zero; with 4, n is
            // 3 and stepN is 0.5.
            segments    = Mathf.Clamp(segments,    4,    100);
            hemisphere  = Mathf.Clamp(hemisphere,  0.0f, 1.0f);
            innerRadius = Mathf.Clamp01(innerRadius) * radius;
            slice       = Mathf.Clamp(slice,       0f,   360f);
		
		    mesh.Clear();

		    // n is the ring count from pole to pole and m the column count per ring; column m-1
		    // lies at angle 2π, repeating column 0 so the UV seam can carry u values of 0 and 1.
		    int n = segments-1;    						
		    int m = segments;    						
		    slice /= 360.0f;

            int sliceM = (int)(m * (1.0f - slice));
		    if (sliceM == 0) {sliceM = 1;}
	
		    // Calculate hemisphere index
		    float hemisphereMin = -1.0f + (hemisphere * 2.0f);
		    // hIndex ends as the number of rings kept: the first ring whose cosine falls below
		    // hemisphereMin, or n if none does. Ring 0 (cosine 1) always stays. hemisphereY
		    // becomes minus the height of the top kept ring. Example: segments 10 (n 9, stepN 1/8)
		    // and hemisphere 0.25 give hemisphereMin -0.5. Ring 6 has cos(6π/8) ≈ -0.71, so hIndex
		    // is 6 and hemisphereY ≈ -0.38·radius.
		    int   hIndex        = n;
		    float hemisphereY   = -radius;
		    float stepN = 1.0f / (n-1);
		    float stepM = 1.0f / (m-1);
		    float prev  = 0; 				

		    for (int i=0; i<n; i++)
		    {				
			    float sin = Mathf.Cos (-Mathf.PI * 2.0f + Mathf.PI * i * stepN);
			
			    if (sin < hemisphereMin)
			    {
				    hIndex      = i;
				    hemisphereY = prev * radius;
				    break;
			    }
			
			    prev = sin;
		    }
				
		    // Calculate required vertice count		
   		    int vertexCount = 0;
		    // Both counts are capacities: triangleCount counts indices at 6 per cell, and face
		    // mode reserves one vertex per index. poleM and poleTriangles add room for the cap
		    // ring, its centre and its fan.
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

		    if (innerRadius > 0.0f && hIndex < n)
		    {
			    vertexCount *= 2;
			    triangleCount *= 2;

			    vertexCount += m * 2;
			    triangleCount += m * 3;
		    }

            Vector3 pivotOffset = Vector3.zero;
            // Bottom puts the bottom pole at y 0. Top puts the cut at y 0, or the top pole of a
            // full sphere, where hemisphereY stays -radius. Center moves the midpoint between them
            // to y 0 by shifting up (radius + hemisphereY) / 2.
            float topPivotOffset = radius-hemisphereY;
            switch (pivotPosition)
            {
                case PivotPosition.Botttom: pivotOffset = new Vector3(0.0f, radius, 0.0f); break;
                case PivotPosition.Top:     pivotOffset = new Vector3 (0.0f, hemisphereY, 0.0f); break;
                case PivotPosition.Center:  pivotOffset = new Vector3(0.0f, (hemisphereY+(topPivotOffset/2.0f)), 0.0f); break;
            }
		
		    // The mesh was already cleared, so a failure leaves it empty and returns 0.
		    if (vertexCount + poleM > 60000) 
		    {
			    UnityEngine.Debug.LogError("Too much vertices!");
			    return 0f;
		    }

            Vector3[]  vertices  = new Vector3 [vertexCount + poleM];				
            Vector3[]  normals   = new Vector3 [vertexCount + poleM];		
            Vector2[]  uv        = new Vector2 [vertexCount + poleM];		
            int[]      triangles = new int     [triangleCount + poleTriangles];
            int vi = 0;				
            int ti = 0;				

		    // Ring j sits at height -cos(πj/(n-1))·radius, rising from the bottom pole. Cells are
		    // written only below the top ring and before the last column, which therefore only
		    // close cells.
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

            #region inner radius

		    if (hIndex < n)
		    {
			    if (innerRadius > 0.0f)
			    {
				    int vIndex = vhi;
				    // innerDelta lifts the inner shell so that its top ring meets the outer top
				    // ring. With a top ratio of 0.38, radius 2 and innerRadius 1, the lift is 0.76
				    // - 0.38 = 0.38.
				    float innerLoop  = -Mathf.Cos(-Mathf.PI * 2.0f + Mathf.PI * (hIndex-1) * stepN) * radius;
				    float innerRLoop = -Mathf.Cos(-Mathf.PI * 2.0f + Mathf.PI * (hIndex-1) * stepN) * innerRadius;
				    Vector3 innerDelta = new Vector3(0.0f, innerLoop-innerRLoop, 0.0f);

				    for (int j=0; j<hIndex; j++) 
				    {						
					    float sinLocal = -Mathf.Cos(-Mathf.PI * 2.0f + Mathf.PI * j * stepN);
					    float cosLocal = Mathf.Sin(Mathf.PI * j * stepN);

					    for (int i=0; i<m; i++) 
					    {
						    float sinInner = Mathf.Sin(Mathf.PI * 2.0f * i * stepM) * cosLocal;
						    float cosInner = Mathf.Cos(Mathf.PI * 2.0f * i * stepM) * cosLocal;

						    // Inner vertices get negated normals, and each inner cell lists its
						    // corners in the reverse order of the outer cell.
						    vertices [vi] = new Vector3(sinInner, sinLocal, cosInner) * innerRadius + pivotOffset + innerDelta;
						    normals  [vi] = -new Vector3(sinInner, sinLocal, cosInner);
                            uv       [vi] = new Vector2(1f - (i * stepM), j*stepN);

						    if (j < hIndex-1 && i < m-1) {
							    triangles [ti]   = vIndex + ((j+1) * m) + i;
							    triangles [ti+1] = vIndex + (j * m) + (i+1);
							    triangles [ti+2] = vIndex + (j * m) + i;

							    triangles [ti+3] = vIndex + ((j+1) * m) + (i+1);
							    triangles [ti+4] = vIndex + (j * m) + (i+1);				
							    triangles [ti+5] = vIndex + ((j+1) * m) + i; 
							    ti += 6;
						    }

						    vi++;
					    }				
				    }

				    vhi = vi;

				    // ti is passed as the index count to split, and the rim is placed from index
				    // ti on.
				    if (normalsType == NormalsType.Face)
				    {
					    MeshUtils.DuplicateSharedVertices(ref vertices, ref uv, triangles, ti);
					    vhi = ti;
				    }

				    float haa   = -Mathf.Cos(-Mathf.PI * 2.0f + Mathf.PI * (hIndex-1) * stepN);
				    float hbb   = Mathf.Sin(Mathf.PI * (hIndex-1) * stepN);
				    int vIndex2 = vhi;
				    vi = vIndex2;

				    for (int i=0; i<m; i++) 
				    {
					    float sx = Mathf.Sin(2.0f * Mathf.PI * i * stepM) * hbb;
					    float sz = Mathf.Cos(2.0f * Mathf.PI * i * stepM) * hbb;
					    Vector3 p = new Vector3(sx, haa, sz);
					    p.Normalize();

					    vertices [vi] = p * radius + pivotOffset;
					    vertices [vi+1] = p * innerRadius + pivotOffset + innerDelta;

					    normals [vi] = new Vector3(0.0f, 1.0f, 0.0f);
					    normals [vi+1] = new Vector3(0.0f, 1.0f, 0.0f);

                        Vector2 v1 = new Vector2(p.x*0.5f, p.z*0.5f);
                        Vector2 v2 = new Vector2(0.5f, 0.5f);
                        Vector2 v3 = new Vector2(p.x*innerRadius/radius*0.5f, p.z*innerRadius/radius*0.5f);
                        uv[vi]   = v2+v1;
                        uv[vi+1] = v2+v3;

					    vi+=2;
				    }

				    // There are m rim pairs (outer, then inner), and the last pair repeats the
				    // first position, so n = m-1 strips close the ring. Each strip uses
				    // pair-relative vertices (0, 2, 1) and (2, 3, 1).
				    for (int i=0; i<n; i++) 
				    {
					    triangles [ti+2] = vIndex2 + 1;
					    triangles [ti+1] = vIndex2 + 2;
					    triangles [ti] = vIndex2;
					    triangles [ti+4] = vIndex2 + 3;
					    triangles [ti+5] = vIndex2 + 1;
					    triangles [ti+3] = vIndex2 + 2;
					    ti += 6; 
					    vIndex2 += 2;
				    }
			    }
			    else
			    {
				    if (normalsType == NormalsType.Face)
				    {
					    MeshUtils.DuplicateSharedVertices(ref vertices, ref uv, triangles, ti);
					    vhi = ti;
				    }

				    // The flat cap is a ring that copies the top ring's positions with upward
				    // normals, followed by one centre vertex at height -hemisphereY.
				    int cl = vhi;
				    vi  = vhi;
				    float hn     = -Mathf.Cos(-Mathf.PI * 2.0f + Mathf.PI * (hIndex-1) * stepN);
				    float hb     = Mathf.Sin(Mathf.PI * (hIndex-1) * stepN);

				    for (int i=0; i<m; i++) 
				    {
					    float sx = Mathf.Sin(2.0f * Mathf.PI * i * stepM) * hb;
					    float sz = Mathf.Cos(2.0f * Mathf.PI * i * stepM) * hb;

					    Vector3 p = new Vector3(sx, hn, sz);
					    vertices [vi] = p * radius + pivotOffset;
					    normals [vi] = new Vector3(0.0f, 1.0f, 0.0f);

                        Vector2 v1 = new Vector2(p.x*0.5f, p.z*0.5f);
                        Vector2 v2 = new Vector2(0.5f, 0.5f);
                        uv[vi] = v2+v1;

					    vi++;
				    }

				    vertices [vi] = new Vector3(0.0f, -hemisphereY, 0.0f) + pivotOffset;
				    normals [vi] = new Vector3(0.0f, 1.0f, 0.0f);
                    uv[vi] = new Vector2(0.5f, 0.5f);
				    vi++;

				    // This is a fan around the centre vertex (vi - 1). The last triangle wraps to
				    // cl, because the final ring vertex repeats the first position.
				    for (int i=0; i<n; i++) 
				    {
					    triangles [ti+2] = vhi;
					    triangles [ti+1] = vi - 1;

					    if (i == n-1) 
						    triangles [ti] = cl;
					    else
						    triangles [ti] = vhi + 1;

					    ti += 3; 
					    vhi++;
				    }
			    }
		    }
		    else 
		    {
			    if (normalsType == NormalsType.Face) 
				    MeshUtils.DuplicateSharedVertices(ref vertices, ref uv, triangles, ti);
		    }

            #endregion

		    mesh.vertices  = vertices;				
		    mesh.uv        = uv;				
		    mesh.triangles = triangles;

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
