using UnityEngine;

namespace Pathfinding.Voxels {
    /** Represents the mesh \a verts and \a tris.
	 */
    public struct VoxelMesh {
        /// <summary>
        /// tris holds indices into verts, three per triangle.
        /// </summary>
        public Int3[] verts;
        public int[] tris;
    }
}
