// Stand-in for the A* Pathfinding Project's GraphNode and Path: a node with its position, its
// connections and its flood-fill area; a path with its node list (start node first).
using System.Collections.Generic;

namespace Pathfinding {
	public class GraphNode {
		public Int3 position;
		public List<GraphNode> connections = new List<GraphNode>();
		/// <summary>
		/// Number of the connected area the node lies in, set by AstarPath.FloodFill.
		/// </summary>
		public uint Area;

		/// <summary>
		/// One way, as in the package: connect both nodes for a two-way link.
		/// </summary>
		public void AddConnection (GraphNode node) {
			if (!connections.Contains(node)) {
				connections.Add(node);
			}
		}
	}

	public class Path {
		public List<GraphNode> path = new List<GraphNode>();
		/// <summary>
		/// Link used by Util.LockFreeStack.
		/// </summary>
		public Path next;
	}
}
