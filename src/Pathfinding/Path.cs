using System.Collections.Generic;
using Pathfinding.Util;

/// <summary>
/// States run in declaration order, from Created through Returned.
/// </summary>
public enum PathState {
    //! Path has been created but is not in the path queue
    Created,

    //! Path is in the queue to be processed
    PathQueue,

    //! Path is being calculated
    Processing,

    //! Path calculation is complete, but has not yet been returned.
    ReturnQueue,

    //! Path has been returned, this is the final state
    Returned
}

/** Error codes that a path can have today.
 * Note that these are mutually exclusive. Which means that only
 * one of them can occur at the same time. When setting a certain error
 * code, this is designed to overwrite any previous ones.
 */
public enum PathCompleteState {
    //! Path has not yet been calculated or is still queued to be calculated.
    NotCalculated,

    //! The is no known way to ever complete this path.
    Error,

    //! The path was found and is known to be the best one.
    Complete,

    /// <summary>
    /// The path reached a point other than the requested target.
    /// </summary>
    Partial
}

/** logging behaviour of the path. Controls if some extra information should be saved in the Path and what should be logged.
 * \ingroup relevant
 * \see #Pathfinding.Path.logMode
 */
public enum PathLog {
    //! Standard logging, will log basic errors but nothing more.
    None,

    /** Logs all sorts of information including: nodes searched and Start Path Work.
	 * Can be used to get an idea of how the pathfinding works.
	 */
    Normal,

    /** Same as Normal, but more detailed.
	 * \note This value is unused in the package
	 */
    Heavy,

    /** Used to log the path in-game. Will print the calculated path on the path endpoint nodes and visualize the search */
    InGame,

    /** Zero logging except for the case of failed pathfinding requests */
    OnlyErrors
}

namespace Pathfinding
{
    public interface INavmesh {
        /// <summary>
        /// Visits each node through the callback; a false return from it can end the walk early.
        /// </summary>
        void GetNodes(GraphNodeDelegateCancelable del);
    }

    public interface IFunnelGraph {
        /// <summary>
        /// Fills left and right with the portal edges for path nodes between sIndex and eIndex.
        /// </summary>
        void BuildFunnelCorridor(List<GraphNode> path, int sIndex, int eIndex, List<UnityEngine.Vector3> left, List<UnityEngine.Vector3> right);
        /// <summary>
        /// Appends the shared edge between two adjacent nodes to the left and right lists.
        /// </summary>
        void AddPortal(GraphNode n1, GraphNode n2, List<UnityEngine.Vector3> left, List<UnityEngine.Vector3> right);
    }
}
