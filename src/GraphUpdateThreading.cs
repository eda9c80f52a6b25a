using UnityEngine;

#if NETFX_CORE && !UNITY_EDITOR
using Thread = Pathfinding.WindowsStore.Thread;
using ParameterizedThreadStart = Pathfinding.WindowsStore.ParameterizedThreadStart;
#else
using Thread = System.Threading.Thread;
using ParameterizedThreadStart = System.Threading.ParameterizedThreadStart;
#endif

/**
 * \brief Determines how graph updates are threaded.
 * This is used as a return value for IUpdatableGraph.CanUpdateAsync(GraphUpdateObject o).
 * \ingroup graphs
 */
public enum GraphUpdateThreading {
    UnityThread,
    SeparateThread,
    SeparateAndUnityInit
}
