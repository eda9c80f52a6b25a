using UnityEngine;

namespace Pathfinding.RVO {
    /** 2D line with a direction and base point.
     * \astarpro
	 */
    public struct Line {
        /// <summary>
        /// point is the base of the line and dir gives its direction.
        /// </summary>
        public Vector2 point;
        public Vector2 dir;
    }
}
