using System;
using UnityEngine;

namespace Pathfinding.Util {
    /** Method for Pooling.
	 * The OnEnterPool method will
	 * be called when the object is pooled,
	 * i.e when it is not used anymore.
	 * This is useful for e.g cleaning up
	 * references to other objects which
	 * might make it hard for the GC
	 * to collect the unused objects.
	 */
    public interface IAstarPooledObject {
        /// <summary>
        /// Called when the object goes back into the pool, so any references it holds can be
        /// dropped.
        /// </summary>
        void OnEnterPool();
    }
}
