namespace Exploder.MeshCutter
{
    /// <summary>
    /// Stores a Unity Mesh and it's centroid
    /// </summary>
    public struct CutterMesh
    {
        /// <summary>
        /// The mesh
        /// </summary>
        public UnityEngine.Mesh mesh;

        /// <summary>
        /// The centroid of the mesh
        /// </summary>
        public UnityEngine.Vector3 centroid;
    }
}
