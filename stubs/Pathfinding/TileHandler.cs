// Stand-in for the A* Pathfinding Project's TileHandler: registers a mesh as a tile type and loads
// it into a slot of the recast graph, its triangles becoming walkable nodes.
using UnityEngine;

namespace Pathfinding.Util {
	public class TileHandler {
		public class TileType {
			public Int3[] verts;
			public int[] tris;
		}

		RecastGraph graph;

		public TileHandler (RecastGraph graph) {
			this.graph = graph;
		}

		/// <summary>
		/// The mesh's vertices, in graph space (the world's axes and origin), moved by
		/// centerOffset. The footprint (width, depth) only matters for multi-slot tiles, which
		/// this stand-in does not lay out.
		/// </summary>
		public TileType RegisterTileType (Mesh source, Int3 centerOffset, int width = 1, int depth = 1) {
			TileType tile = new TileType();
			Vector3[] vertices = source.vertices;
			tile.verts = new Int3[vertices.Length];
			for (int i = 0; i < vertices.Length; i++) {
				tile.verts[i] = (Int3)vertices[i] + centerOffset;
			}
			tile.tris = source.triangles;
			return tile;
		}

		/// <summary>
		/// Turns the tile rotation quarter turns about the vertical axis, lifts it by yoffset
		/// (millimetres) and puts it into slot x, z; the areas are flood-filled again.
		/// </summary>
		public void LoadTile (TileType tile, int x, int z, int rotation, int yoffset) {
			Int3 slot = (Int3)new Vector3(x * graph.tileSizeX * graph.cellSize, 0f, z * graph.tileSizeZ * graph.cellSize);
			Int3[] verts = new Int3[tile.verts.Length];
			for (int i = 0; i < verts.Length; i++) {
				Int3 v = tile.verts[i];
				for (int r = 0; r < rotation % 4; r++) {
					v = new Int3(v.z, v.y, -v.x);
				}
				verts[i] = v + slot + new Int3(0, yoffset, 0);
			}
			graph.ReplaceTile(x, z, verts, tile.tris);
			AstarPath.active.FloodFill();
		}
	}
}
