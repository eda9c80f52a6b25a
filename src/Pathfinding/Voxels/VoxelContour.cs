using UnityEngine;

namespace Pathfinding.Voxels {
    /// <summary>
    /// Contour of one region; nverts tells how many vertices are used from verts.
    /// </summary>
    public struct VoxelContour {
        /** The number of vertices in the contour */
        public int nverts;

        /** The vertices in the region (x,y,z) */
        public int[] verts;

        /** The raw, uncleaned, vertices of the region. Same format as \a verts. */
        public int[] rverts;

        /** The id of the region */
        public int reg;

        /** The area id of the region */
        public int area;
    }
}
