// Stand-in for the A* Pathfinding Project's AstarPath: the scene's pathfinding object, holding the
// graphs (astarData) and flood-filling their areas.
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;

public class AstarPath : MonoBehaviour {
	public static AstarPath active;
	public AstarData astarData = new AstarData();

	void Awake () {
		active = this;
	}

	/// <summary>
	/// Numbers the connected areas from 1 and gives each node the number of its area.
	/// </summary>
	public void FloodFill () {
		uint area = 0;
		var stack = new Stack<GraphNode>();
		foreach (NavGraph graph in astarData.graphs) {
			foreach (GraphNode node in graph.nodes) {
				node.Area = 0;
			}
		}
		foreach (NavGraph graph in astarData.graphs) {
			foreach (GraphNode node in graph.nodes) {
				if (node.Area != 0) {
					continue;
				}
				area++;
				node.Area = area;
				stack.Push(node);
				while (stack.Count > 0) {
					foreach (GraphNode other in stack.Pop().connections) {
						if (other.Area != area) {
							other.Area = area;
							stack.Push(other);
						}
					}
				}
			}
		}
	}
}
