// Stand-in for the A* Pathfinding Project's Seeker: A* search between the nodes nearest to both
// ends, over the graphs the mask allows; the callback gets the path at once.
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;

public class Seeker : MonoBehaviour {
	/// <summary>
	/// Bit n of graphMask allows graph n. No path (no node, different areas, no route): an empty
	/// path list.
	/// </summary>
	public Path StartPath (Vector3 start, Vector3 end, OnPathDelegate callback, int graphMask) {
		Path p = new Path();
		GraphNode startNode = Nearest(start, graphMask);
		GraphNode endNode = Nearest(end, graphMask);
		if (startNode != null && endNode != null && startNode.Area == endNode.Area) {
			Search(p.path, startNode, endNode);
		}
		callback(p);
		return p;
	}

	static GraphNode Nearest (Vector3 point, int graphMask) {
		GraphNode nearest = null;
		float nearestDistance = float.PositiveInfinity;
		NavGraph[] graphs = AstarPath.active.astarData.graphs;
		for (int i = 0; i < graphs.Length; i++) {
			if (((graphMask >> i) & 1) == 0) {
				continue;
			}
			foreach (GraphNode node in graphs[i].nodes) {
				float distance = ((Vector3)node.position - point).sqrMagnitude;
				if (distance < nearestDistance) {
					nearestDistance = distance;
					nearest = node;
				}
			}
		}
		return nearest;
	}

	/// <summary>
	/// A* with Euclidean costs and heuristic; fills path from start to end, or leaves it empty.
	/// </summary>
	static void Search (List<GraphNode> path, GraphNode start, GraphNode end) {
		var cost = new Dictionary<GraphNode, float> { { start, 0f } };
		var parent = new Dictionary<GraphNode, GraphNode>();
		var closed = new HashSet<GraphNode>();
		var open = new PriorityQueue<GraphNode, float>();
		Vector3 target = (Vector3)end.position;
		open.Enqueue(start, Vector3.Distance((Vector3)start.position, target));
		while (open.Count > 0) {
			GraphNode node = open.Dequeue();
			if (node == end) {
				for (; node != start; node = parent[node]) {
					path.Add(node);
				}
				path.Add(start);
				path.Reverse();
				return;
			}
			if (!closed.Add(node)) {
				continue;
			}
			foreach (GraphNode other in node.connections) {
				float g = cost[node] + Vector3.Distance((Vector3)node.position, (Vector3)other.position);
				float known;
				if (cost.TryGetValue(other, out known) && known <= g) {
					continue;
				}
				cost[other] = g;
				parent[other] = node;
				open.Enqueue(other, g + Vector3.Distance((Vector3)other.position, target));
			}
		}
	}
}
