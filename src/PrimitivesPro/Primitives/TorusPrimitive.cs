/*
 * Builds a torus, optionally sliced open, as a tube swept around a circle of torusRadius in the XZ
 * plane. Rings of coneSegments+1 vertices follow the kept arc. When part of the torus is sliced
 * away, the first and last rings also emit flat end caps, whose vertices and indices come after
 * the tube's in the same arrays. Tube indices are written from index 0 through ff, and cap indices
 * from the end of the tube block through ti. It returns the elapsed milliseconds, or 0 when the
 * vertex limit is passed.
 */
using System.Diagnostics;
using UnityEngine;

namespace PrimitivesPro.Primitives
{
	public class TorusPrimitive : Primitive 
	{
        public static float GenerateGeometry(Mesh mesh, float torusRadius, float coneRadius, int torusSegments, int coneSegments, float slice, NormalsType normalsType, PivotPosition pivotPosition)
        {			
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            torusRadius   = Mathf.Clamp(torusRadius,   0f, 100f);
            coneRadius    = Mathf.Clamp(coneRadius,    0f, 100f);
            torusSegments = Mathf.Clamp(torusSegments, 3,  250);
            coneSegments  = Mathf.Clamp(coneSegments,  3,  100);
            slice         = Mathf.Clamp(slice,         0f,  360f);

            mesh.Clear();

            slice /= 360.0f;

            // m is the number of segments kept: torusSegments 24 with slice 90 gives 24·0.75 = 18.
            // It is at least 1, and any m below torusSegments adds caps.
            int m = (int)(torusSegments * (1.0f-slice));
            if (m == 0) {m = 1;}

            int triangleCount = (2 * coneSegments * m);
            int vertexCount   = 0;

            if (normalsType == NormalsType.Vertex)
                vertexCount = (m+1) * (coneSegments+1);
            else
                vertexCount = triangleCount * 3;

            int vertexCap   = 0;
            int trianglesCap = 0;

            if (m < torusSegments)
            {
                // Each cap has one centre vertex and coneSegments+1 rim vertices.
                vertexCap    = (coneSegments+2) * 2;
                trianglesCap = (coneSegments+1) * 2; 
            }
            
            // Only the tube's vertices are checked against the limit, and the mesh has already
            // been cleared.
            if (vertexCount > 60000) 
            {
                UnityEngine.Debug.LogError("Too much vertices!");
                return 0f;
            }

            Vector3[] vertices  = new Vector3[vertexCount + vertexCap];				
            Vector3[] normals   = new Vector3[vertexCount + vertexCap];				
            Vector2[] uv        = new Vector2[vertexCount + vertexCap];	
            int[]     triangles = new int[triangleCount * 3 + trianglesCap * 3];			
            
            float torusAngle       = 0;
            float torusAngleFactor = 2 * Mathf.PI / torusSegments;

            Vector3 currentPointOfTorus  = new Vector3();
            Vector3 previousPointOfTorus = new Vector3();

            int vi      = 0;
            // The cap layout after vertexCount is: idxCap1 holds the end-cap centre, idxCap3 walks
            // the start-cap rim and then the end-cap rim, and idxCap2 (the last slot) holds the
            // start-cap centre.
            int ti      = triangleCount * 3;
            int idxCap1 = vertexCount;
            int idxCap2 = vertices.Length - 1;
            int idxCap3 = vertexCount + 1;
            int ff = 0;

            Vector3 pivotPoint = Vector3.zero;

            switch (pivotPosition)
            {
                // The centre line lies at y 0 and the tube spans ±coneRadius, so Bottom and Top
                // shift by coneRadius.
                case PivotPosition.Botttom: pivotPoint = new Vector3(0f, coneRadius, 0f); break;
                case PivotPosition.Top:     pivotPoint = new Vector3(0f, -coneRadius, 0f); break;                
            }

            // Ring i sits at (i+1)·2π/torusSegments, and i 0 only seeds the previous point. Rings
            // 1 to m+1 give m segments, and with no slice ring m+1 coincides with ring 1.
            for (int i = 0; i <= m+1; i++)
            {
                torusAngle += torusAngleFactor;
                previousPointOfTorus = currentPointOfTorus;
                currentPointOfTorus = new Vector3(torusRadius * Mathf.Cos(torusAngle), 0f, torusRadius * Mathf.Sin(torusAngle));

                if (i > 0)
                {
                    // The chord runs along the circle and the point sum points away from the
                    // centre. Their cross product is vertical, and crossing again gives an
                    // in-plane axis perpendicular to the chord.
                    Vector3 vectBinormal = currentPointOfTorus - previousPointOfTorus;
                    Vector3 vectTangent  = currentPointOfTorus + previousPointOfTorus; 
                    Vector3 vectNormal   = Vector3.Cross(vectBinormal, vectTangent);        
                    vectTangent          = Vector3.Cross(vectNormal, vectBinormal);
                    vectTangent.Normalize();
                    vectNormal.Normalize();

                    float coneAngle       = 0;
                    float coneAngleFactor = 2 * Mathf.PI / coneSegments;

                    for (int j = 0; j <= coneSegments; j++)
                    {
                        coneAngle += coneAngleFactor;

                        float dbCone_X = coneRadius * Mathf.Sin(coneAngle);
                        float dbCone_Y = coneRadius * Mathf.Cos(coneAngle);

                        Vector3 vectCone = ((vectTangent*dbCone_X) + (vectNormal*dbCone_Y));

                        vertices[vi] = currentPointOfTorus + vectCone + pivotPoint;
                        normals [vi] = vectCone.normalized;

                        // u drops by 1/torusSegments per ring from 1, so an open torus stops short
                        // of 0.
                        uv[vi] = new Vector2(1f - ((float)(i-1) / torusSegments), (float)j / coneSegments);  
                        vi++;

                        if (m < torusSegments)
                        {
                            if (i == m+1) // last slice for open torus
                            {
                                // The end cap reuses the last ring: a centre vertex plus a rim
                                // copy of each ring vertex, all facing along the chord, with a fan
                                // triangle for every rim vertex except the last.
                                vertices[idxCap1]    = currentPointOfTorus + pivotPoint;
                                uv      [idxCap1]    = new Vector2(0.5f,0.5f);
                                normals [idxCap1]    = vectBinormal.normalized;

                                vertices[idxCap3]     = currentPointOfTorus + vectCone + pivotPoint;
                                normals [idxCap3]     = vectBinormal.normalized;
                                uv      [idxCap3]     = new Vector2(0.5f,0.5f) + new Vector2(vectCone.x*0.5f, vectCone.y*0.5f);

                                if (j < coneSegments)
                                {
                                    triangles[ti]   = idxCap3+1;
                                    triangles[ti+1] = idxCap3;
                                    triangles[ti+2] = idxCap1;
                                    ti += 3;
                                }
                                
                                idxCap3++;
                            }
                            else if (i == 1) // first slice for open torus
                            {
                                Vector3 flip_currentPointOfTorus = currentPointOfTorus;

                                vertices[idxCap2]    = flip_currentPointOfTorus + pivotPoint;
                                uv      [idxCap2]    = new Vector2(0.5f,0.5f);
                                // The start cap faces back along the chord and lists its fan in
                                // the reverse order of the end cap.
                                normals [idxCap2]    = -vectBinormal.normalized;

                                vertices[idxCap3]     = flip_currentPointOfTorus + vectCone + pivotPoint;
                                normals [idxCap3]     = -vectBinormal.normalized;
                                uv      [idxCap3]     = new Vector2(0.5f,0.5f) + new Vector2(vectCone.x*0.5f, vectCone.y*0.5f);

                                if (j < coneSegments)
                                {
                                    triangles[ti]   = idxCap2;
                                    triangles[ti+1] = idxCap3;
                                    triangles[ti+2] = idxCap3+1;
                                    ti += 3;
                                }

                                idxCap3++;
                            }
                        }
                    }
                    
                    // ff fills tube indices from 0 and stops exactly at triangleCount·3, which is
                    // where the cap indices begin.
                    if (i <= m)
                    {
                        int p1 = ((i-1) * (coneSegments+1));
                        int p2 = (i * (coneSegments+1));
                        int t  = 0;

                        for (int w=0;w<coneSegments;w++)
                        {
                            triangles[ff]   = p2 + t;
                            triangles[ff+1] = p1 + 1 + t;
                            triangles[ff+2] = p1 + t;

                            triangles[ff+3] = p2 + 1 + t;
                            triangles[ff+4] = p1 + 1 + t;				
                            triangles[ff+5] = p2 + t;
                            ff += 6;
                            t++;
                        }
                    }
                }                         
            }
            
            // The split runs after the caps are written, so the caps are included with the tube.
            if (normalsType == NormalsType.Face)
            {
                MeshUtils.DuplicateSharedVertices(ref vertices, ref uv, triangles, -1);
            }

            mesh.vertices  = vertices;				
            mesh.triangles = triangles;

            if (normalsType == NormalsType.Vertex)
                mesh.normals = normals;
            else
                mesh.RecalculateNormals();

            mesh.uv = uv;

            mesh.RecalculateBounds();
            MeshUtils.CalculateTangents(mesh);
            mesh.Optimize();

            stopwatch.Stop();
            return stopwatch.ElapsedMilliseconds;
		}
	}
}
