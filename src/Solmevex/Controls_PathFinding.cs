/*
 * Turns tap positions into A* path requests that start from the character's ghost position, and
 * hands each non-empty result to Controls_CharacterMovement.MoveAlongPath. The request completes
 * asynchronously, so the run flag waits in a field until OnPathComplete fires. EnterPlatforms and
 * ExitPlatforms swap the active seeker and, through currentGraphType, the graph mask, so one graph
 * is searched at a time.
 */
using UnityEngine;
using System.Collections;
using Pathfinding;

namespace Solmevex {
	public class Controls_PathFinding : MonoBehaviour {
		public static Controls_PathFinding shared {
			get {
				if (_shared == null) {
					_shared = GameObject.FindWithTag("Controls_PathFinding").GetComponent<Controls_PathFinding>();
				}
				return _shared;
			}
		}
		private static Controls_PathFinding _shared;
		public enum GraphType {
			RecastGraph,
			PointGraph,
		};
		public bool isActive = true;
		public bool useFloodFill = true;
		public bool floodFillConnectionsOnly = true;
		public bool startOnPlatform;
		public float minimumDistanceToMove = 7.0f;
		public Seeker recastGraphSeeker;
		public Seeker pointGraphSeeker;
		public Seeker currentSeeker;
		private GraphType _currentGraphType;
		/// <summary>
		/// Setting the type picks the mask bit: RecastGraph searches graph 0 and PointGraph
		/// searches graph 1.
		/// </summary>
		public GraphType currentGraphType {
			get {
				return _currentGraphType;
			}
			set {
				_currentGraphType = value;
				if (_currentGraphType == GraphType.RecastGraph) {	
					graphMask = 1<<0;
				}
				else if (_currentGraphType == GraphType.PointGraph) {
					graphMask = 1 << 1;
				}
			}
		}
		/// <summary>
		/// ~0 matches every graph until currentGraphType is first set.
		/// </summary>
		[HideInInspector] public int graphMask = ~0;
		[HideInInspector] public Path currentPath;
		private bool _run = false;

		#region Unity
		void Start() {
			if (startOnPlatform) {
				StartCoroutine("StartOnPlatformCoroutine");
			}
			else {
				currentGraphType = GraphType.RecastGraph;
			}
		}
		#endregion


		#region Coroutine
		/// <summary>
		/// Waits for one fixed update before switching to the point graph.
		/// </summary>
		IEnumerator StartOnPlatformCoroutine() {
			yield return new WaitForFixedUpdate();
			EnterPlatforms();
			yield return null;
		}
		#endregion


		#region Find
		public void ProcessTouch(Vector3 touchPosition, Vector3 touchNormal, bool isDoubleTouch) {
			if (Controls_Touches.shared.enabled == false) {
				return;
			}
			if (enabled == false) {
				return;
			}
			if (touchPosition == Vector3.zero) {
				return;
			}
			_run = isDoubleTouch;
			FindPathToPosition(touchPosition);
		}
		
		public void FindPathToPosition(Vector3 targetPosition) {
			currentSeeker.StartPath(Controls_CharacterMovement.shared.__ghostCharacterTransform__.position, targetPosition, OnPathComplete, graphMask);
		}
		#endregion


		#region Platforms
		public void EnterPlatforms() {
			currentSeeker = pointGraphSeeker;
			currentGraphType = GraphType.PointGraph;
		}
		
		public void ExitPlatforms() {
			currentSeeker = recastGraphSeeker;
			currentGraphType = GraphType.RecastGraph;
		}
		#endregion
		
		
		#region FloodFill
		/// <summary>
		/// Runs a full flood fill only when flood filling is on and not limited to connections;
		/// FloodFillConnectionsIfNeeded fills whenever useFloodFill is on.
		/// </summary>
		public void FloodFillIfNeeded() {
			if (useFloodFill && (floodFillConnectionsOnly == false)) {
				AstarPath.active.FloodFill();
			}
		}
		
		public void FloodFillConnectionsIfNeeded()	{
			if (useFloodFill) {
				AstarPath.active.FloodFill();
			}
		}
		#endregion
		
		
		#region Callback
		/// <summary>
		/// A path with no nodes is ignored, which leaves currentPath and the current walk
		/// unchanged.
		/// </summary>
		private void OnPathComplete(Path completedPath) {
			if (completedPath.path.Count > 0) {
				currentPath = completedPath;
				Controls_CharacterMovement.shared.MoveAlongPath(currentPath, _run);
			}
		}
		#endregion

	}
}
