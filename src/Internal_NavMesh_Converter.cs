using UnityEngine;
using Pathfinding;
using Pathfinding.Util;

public class Internal_NavMesh_Converter : MonoBehaviour {
	[HideInInspector]
	public TileHandler	tileHandler;
	public void Start () {
		Mesh forestNavmesh = GetComponent<MeshFilter>().mesh;
		RecastGraph recastGraph = AstarPath.active.astarData.recastGraph;
		tileHandler = new TileHandler(recastGraph);
		// Registers this object's mesh as a 1×1 tile type at zero offset; needs an active recast
		// graph.
		TileHandler.TileType tileType = tileHandler.RegisterTileType(forestNavmesh, new Int3(0,0,0), 1, 1);

		// Load the tile 0,0 (relative to the tile type, not necessarily world space)
		tileHandler.LoadTile(tileType, 0, 0, 0, 0);
	}
}
