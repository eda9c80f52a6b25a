using Pathfinding;
using System;
using System.Collections.Generic;
using UnityEngine;

/** Delegate used for post processing graphs.
 * \astarpro */
public delegate void OnGraphDelegate (NavGraph graph);

/// <summary>
/// Callback that takes a single graph node.
/// </summary>
public delegate void NodeDelegate (GraphNode node);

public delegate void OnPathDelegate (Pathfinding.Path p);

public delegate void OnScanDelegate (AstarPath script);

public delegate void OnScanStatus (Pathfinding.Progress progress);

public delegate void OnVoidDelegate ();

/// <summary>
/// Returns the next points to move toward, given the path and the current position.
/// </summary>
public delegate Vector3[] GetNextTargetDelegate (Pathfinding.Path p, Vector3 currentPosition);

/** Determines how to calculate heuristics.
 * \ingroup pathprocessors
 */
public enum Heuristic{
	/** Manhattan Distance */
	Manhattan,
	/** Diagonal Manhattan Distance. Diagonals have the same cost as normal movement in this calculation. */
	DiagonalManhattan,
	/** Euclidean Distance */
	Euclidean,
	/** Use no heuristic at all, i.e Dijkstra */
	None
}

/// <summary>
/// Tells whether a change adds a connection or changes the node itself.
/// </summary>
public enum ConnectionType {
	Connection,
	ModifyNode
}

namespace Pathfinding {
	/// <summary>
	/// Callback invoked once for each node.
	/// </summary>
	public delegate void GraphNodeDelegate (GraphNode node);

	/// <summary>
	/// Returns a bool; a false return can be used to stop iteration over the nodes.
	/// </summary>
	public delegate bool GraphNodeDelegateCancelable (GraphNode node);

    /// <summary>
    /// Graphs that can be changed in place after scanning, not only rebuilt.
    /// </summary>
    public interface IUpdatableGraph
    {
        /** Updates an area in a single update call.
		 * This function should only be called if the graph is fully scanned (meaning this is not called when the game/app start).
		 * See \ref graph-updates "online documentation" for more information.
		 *
		 * This function is covariant, so a subclass of NavGraph can override it and change the input type to a subclass of #Pathfinding.GraphUpdateObject if desired.
		 *
		 * \param o Update settings
		 *
		 * \see CanUpdateAsync
		 * \see UpdateAreaInit(GraphUpdateObject)
		 * \see FloodFill()
		 */
		void UpdateArea (GraphUpdateObject o);
		/** Performs any initialization for this graph update which does not require the update to be done in async.
		 * This is called before a batch of graph updates are carried out.
		 * This function is covariant, so a subclass of NavGraph can override it and change the input type to a subclass of #Pathfinding.GraphUpdateObject if desired.
		 *
		 * \see UpdateArea(GraphUpdateObject)
		 *
		 * \snippet TestRecast.cs recast sync graph update
		 */
		void UpdateAreaInit (GraphUpdateObject o);
        /// <summary>
        /// Tells the caller which thread, or threads, the update for this object must run on.
        /// </summary>
        GraphUpdateThreading CanUpdateAsync(GraphUpdateObject o);
    }

	/** Indicates how node connections are to be calculated.
	 * \ingroup graphs */
	public enum NumNeighbours  {
		/** Every node will have 4 (non-diagonal) connections or less. */
		Four,
		/** Every nodes will have 8 (diagonals included) connections or less.
		 * Note that a diagonal can only be in a connection if both adjacent non-diagonals are also set. */
		Eight
	}

	/** Base interface for all graphs that supports raycasting */
	public interface IRaycastableGraph {
		/** Performs a walls/obstacles raycast on the graph.
		 * This kind of raycast will return true if there is an obstacle between \a start and \a end.
		 * \see https://en.wikipedia.org/wiki/Line-of-sight_propagation
		 *
		 * \param start Point to start the search from.
		 * \param end Point to end the search at.
		 * \returns True if there is a wall between the points, false otherwise
		 */
		bool Linecast (Vector3 start, Vector3 end);

		/** Performs a walls/obstacles raycast on the graph.
		 * \param start Point to start the search from.
		 * \param end Point to end the search at.
		 * \param hint Node to start the search at. If you know which node contains the start point, passing it into this function will in most cases speed it up.
		 * \returns True if there is a wall between the points, false otherwise
		 */
		bool Linecast (Vector3 start, Vector3 end, GraphNode hint);

		/** Performs a walls/obstacles raycast on the graph.
		 * \param start Point to start the search from.
		 * \param end Point to end the search at.
		 * \param hint Node to start the search at. If you know which node contains the start point, passing it into this function will in most cases speed it up.
		 * \param hit Contains info on what was hit, see GraphHitInfo.
		 */
		bool Linecast (Vector3 start, Vector3 end, GraphNode hint, out GraphHitInfo hit);

		/** Performs a walls/obstacles raycast on the graph.
		 * \param start Point to start the search from.
		 * \param end Point to end the search at.
		 * \param hint Node to start the search at. If you know which node contains the start point, passing it into this function will in most cases speed it up.
		 * \param hit Contains info on what was hit, see GraphHitInfo.
		 * \param trace If a list is passed, then it will be filled with all nodes the linecast traversed.
		 */
		bool Linecast (Vector3 start, Vector3 end, GraphNode hint, out GraphHitInfo hit, List<GraphNode> trace);
	}

	/** Determines which shape is used to check for collisions.
	 *
	 * \ingroup relevantgraphs
	 * \ingroup graphs
	 */
	public enum ColliderType {
		/** Uses a sphere to check for collisions.
		 * Use for regular 3D games.
		 * \see #Pathfinding.GraphCollision.type for more info */
		Sphere,

		/** Uses a capsule to check for collisions.
		 * The size of the capsule is determined from the GraphCollision.diameter and GraphCollision.height fields.
		 *
		 * Use for regular 3D games.
		 * \see #Pathfinding.GraphCollision.type for more info */
		Capsule,

		/** Uses a single raycast through the scene to check for collisions.
		 * The length of the ray is determined from the #GraphCollision.height field.
		 * The GraphCollision.diameter field has no effect when this mode is used.
		 *
		 * Use for 2D games or when you have very small agents and collision radii doesn't matter.
		 * \see #Pathfinding.GraphCollision.type for more info */
		Ray
	}

	/** Determines which direction is up in the graphs (only relevant for grid-based graphs: GridGraph & LayerGridGraph) */
	public enum RayDirection {
		/** Upwards */
		Up,

		/** Downwards */
		Down,

		/** Check in both directions */
		Both
	}
}
