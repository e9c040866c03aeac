/*
 * Builds a (P, Q) torus knot as a tube. The centre curve winds P times around the y axis and Q
 * times around the tube, and it is sampled at torusSegments+2 angles. A ring of coneSegments+1
 * vertices is placed around each sample, using a frame taken from two consecutive points.
 * Neighbouring rings are joined into quads, and the whole mesh can then be shifted so its lowest
 * or highest point sits at y 0.
 */
using System.Diagnostics;
using UnityEngine;

namespace PrimitivesPro.Primitives
{
	public class TorusKnotPrimitive : Primitive 
	{
        public static float GenerateGeometry(Mesh mesh, float torusRadius, float coneRadius, int torusSegments, int coneSegments, int P, int Q, NormalsType normalsType, PivotPosition pivotPosition)
		{		
		    Stopwatch stopwatch = new Stopwatch();
			stopwatch.Start();

		    torusRadius   = Mathf.Clamp(torusRadius,   0f, 100f);
		    coneRadius    = Mathf.Clamp(coneRadius,    0f, 100f);            
		    torusSegments = Mathf.Clamp(torusSegments, 3, 250);
			coneSegments  = Mathf.Clamp(coneSegments,  3, 100);
            P             = Mathf.Clamp(P,             1, 20);
            Q             = Mathf.Clamp(Q,             1, 20);

		    mesh.Clear();

		    // Here triangleCount counts triangles (two per cell), and the index array holds three
		    // indices for each one.
		    int triangleCount = (2 * coneSegments * torusSegments);
		    int vertexCount   = 0;

		    if (normalsType == NormalsType.Vertex)
			    vertexCount = (torusSegments+1) * (coneSegments+1);
		    else
			    vertexCount = triangleCount * 3;

		    // Face mode needs 6·coneSegments·torusSegments vertices: 100 × 100 gives 60000 and
		    // passes, while 101 × 100 fails.
		    if (vertexCount > 60000) 
		    {
			    UnityEngine.Debug.LogError("Too much vertices!");
			    return 0f;
		    }

		    Vector3[] vertices  = new Vector3[vertexCount];	
            Vector3[] normals   = new Vector3[vertexCount];	
            Vector2[] uv        = new Vector2[vertexCount];			
		    int[]     triangles = new int[triangleCount * 3];						

		    float _currTorus_Angle = 0;
		    float torusAngleFactor = 2 * Mathf.PI / torusSegments;

		    Vector3 _currentPointOfTorus       = new Vector3();
		    Vector3 _previousPointOfTorus      = new Vector3();

		    int vi = 0;
		    int ti = 0;

   		    float minY = float.MaxValue;
		    float maxY = float.MinValue;

		    // The angle advances before it is used, so sample i sits at (i+1)·2π/torusSegments.
		    // Sample 0 only seeds the previous point, and ring torusSegments+1 lands where ring 1
		    // does, which closes the tube.
		    for (int i = 0; i <= torusSegments + 1; i++)
		    {
			    _currTorus_Angle += torusAngleFactor;

			    // The distance from the axis is torusRadius·(1 + sin(Qt)/2), which ranges from 0.5
			    // to 1.5 times torusRadius.
			    float dbRadiusTorus = (torusRadius * 0.5f) * (2 + Mathf.Sin(Q * _currTorus_Angle));
			    _previousPointOfTorus = _currentPointOfTorus;
			    _currentPointOfTorus = new Vector3(dbRadiusTorus * Mathf.Cos(P * _currTorus_Angle), dbRadiusTorus * Mathf.Cos(Q * _currTorus_Angle), dbRadiusTorus * Mathf.Sin(P * _currTorus_Angle));

			    if (i > 0)
			    {
				    // The chord between samples runs along the curve. Crossing it with the sum of
				    // the two points, and crossing again, gives two unit axes that are
				    // perpendicular to the chord.
				    Vector3 _vectBinormal  = _currentPointOfTorus - _previousPointOfTorus;
				    Vector3 _vectTangent   = _currentPointOfTorus + _previousPointOfTorus; 
				    Vector3 _vectNormal    = Vector3.Cross(_vectBinormal, _vectTangent);        
				    _vectTangent           = Vector3.Cross(_vectNormal, _vectBinormal);
    			
				    _vectTangent.Normalize();            
				    _vectNormal.Normalize();

				    float _currCone_Step  = 0;
				    float coneAngleFactor = 2 * Mathf.PI / coneSegments;

				    for (int j = 0; j <= coneSegments; j++)
				    {
					    _currCone_Step += coneAngleFactor;

					    float dbCone_X = coneRadius * Mathf.Sin(_currCone_Step);
					    float dbCone_Y = coneRadius * Mathf.Cos(_currCone_Step);

					    Vector3 _vectCone = ((_vectTangent * dbCone_X) + (_vectNormal * dbCone_Y));

					    vertices [vi] = _currentPointOfTorus + _vectCone;
					    normals  [vi] = _vectCone.normalized;
					    uv       [vi] = new Vector2((float)(i-1) / torusSegments, (float)j / coneSegments);

                        if (vertices[vi].y < minY) minY = vertices[vi].y;
                        if (vertices[vi].y > maxY) maxY = vertices[vi].y;

					    vi++;
				    }

				    // Ring i, stored from (i-1)·(coneSegments+1), is joined to ring i+1, which the
				    // next pass fills in; the final ring only closes cells.
				    if (i <= torusSegments)
				    {
					    int p1 = ((i-1) * (coneSegments+1));
					    int p2 = (i * (coneSegments+1));
					    int t  = 0;

					    for (int w=0;w<coneSegments; w++)
					    {
						    triangles [ti]   = p2 + t;
						    triangles [ti+1] = p1 + 1 + t;
						    triangles [ti+2] = p1 + t;

						    triangles [ti+3] = p2 + 1 + t;
						    triangles [ti+4] = p1 + 1 + t;				
						    triangles [ti+5] = p2 + t;
						    ti += 6;
						    t++;
					    }
				    }
			    }                         
		    }

            // minY and maxY cover every vertex, so Bottom lifts the lowest vertex to y 0 and Top
            // lowers the highest; Center leaves the positions unchanged.
            if (pivotPosition != PivotPosition.Center)
            {
                float offset = (pivotPosition == PivotPosition.Botttom) ? -minY : -maxY;
                for (int v = 0; v < vertices.Length; v++) vertices[v].y += offset;
            }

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
