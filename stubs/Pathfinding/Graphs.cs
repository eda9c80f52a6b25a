// Stand-in for the A* Pathfinding Project's graphs: NavGraph, RecastGraph (triangle nodes from
// loaded tiles), PointGraph (nodes added by hand), AstarData, and the types the interfaces name.
using System.Collections.Generic;

namespace Pathfinding {
	public abstract class NavGraph {
		public List<GraphNode> nodes = new List<GraphNode>();
	}

	public class RecastGraph : NavGraph {
		// A tile slot spans tileSizeX * cellSize by tileSizeZ * cellSize world units.
		public int tileSizeX = 128, tileSizeZ = 128;
		public float cellSize = 0.5f;
		Dictionary<(int, int), List<GraphNode>> tiles = new Dictionary<(int, int), List<GraphNode>>();

		/// <summary>
		/// Puts one node per triangle at its centroid into slot x, z (dropping what the slot held)
		/// and links the triangles that share an edge both ways.
		/// </summary>
		public void ReplaceTile (int x, int z, Int3[] verts, int[] tris) {
			List<GraphNode> old;
			if (tiles.TryGetValue((x, z), out old)) {
				nodes.RemoveAll(new HashSet<GraphNode>(old).Contains);
			}
			var tile = new List<GraphNode>();
			var edges = new Dictionary<(int, int, int, int, int, int), GraphNode>();
			for (int i = 0; i < tris.Length; i += 3) {
				Int3 sum = verts[tris[i]] + verts[tris[i + 1]] + verts[tris[i + 2]];
				GraphNode node = new GraphNode();
				node.position = new Int3(sum.x / 3, sum.y / 3, sum.z / 3);
				for (int e = 0; e < 3; e++) {
					Int3 a = verts[tris[i + e]], b = verts[tris[i + (e + 1) % 3]];
					GraphNode other;
					if (edges.TryGetValue((b.x, b.y, b.z, a.x, a.y, a.z), out other) || edges.TryGetValue((a.x, a.y, a.z, b.x, b.y, b.z), out other)) {
						node.AddConnection(other);
						other.AddConnection(node);
					}
					edges[(a.x, a.y, a.z, b.x, b.y, b.z)] = node;
				}
				tile.Add(node);
			}
			tiles[(x, z)] = tile;
			nodes.AddRange(tile);
		}
	}

	public class PointGraph : NavGraph {
		public GraphNode AddNode (Int3 position) {
			GraphNode node = new GraphNode();
			node.position = position;
			nodes.Add(node);
			return node;
		}
	}

	/// <summary>
	/// The scene's graphs in index order: the recast graph is graph 0, the point graph graph 1.
	/// </summary>
	public class AstarData {
		public RecastGraph recastGraph = new RecastGraph();
		public PointGraph pointGraph = new PointGraph();
		public NavGraph[] graphs;

		public AstarData () {
			graphs = new NavGraph[] { recastGraph, pointGraph };
		}
	}

	// Only named by the first commit's interfaces and delegates.
	public class GraphUpdateObject {
	}

	public struct GraphHitInfo {
	}

	public struct Progress {
	}
}
