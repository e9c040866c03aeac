/*
 * Base of the mesh generators in PrimitivesPro.Primitives, and the choices they share:
 * how normals are made and where the pivot (the mesh's origin) lies.
 */
namespace PrimitivesPro
{
    public class Primitive
    {
    }

    // Vertex: smooth normals shared by neighbouring triangles; Face: each triangle has its own vertices and flat normal.
    public enum NormalsType
    {
        Vertex,
        Face
    }

    public enum PivotPosition
    {
        Botttom,
        Center,
        Top
    }
}
