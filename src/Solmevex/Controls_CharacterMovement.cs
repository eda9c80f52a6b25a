/*
 * Moves the instantiated character along the A* path nodes passed to MoveAlongPath. Each frame,
 * Update walks an invisible ghost transform toward the current target node at a fixed speed, and
 * the visible character eases after it, so the ghost sets the pace and the character smooths the
 * motion. targetNodeIndex and lastNodeIndex are the shared walk state: -1 in targetNodeIndex means
 * idle, and NodeConnectionBroken rewrites both when a platform link on the path breaks. The class
 * also feeds the animator's walk, velocity and idle-bored parameters and turns pathfinding and
 * touch input on and off.
 */
using UnityEngine;
using System.Collections.Generic;
using Pathfinding;
using Pathfinding.Util;
using EasingType = EPPZEasing.EasingType;

namespace Solmevex {
	public class Controls_CharacterMovement : MonoBehaviour {
		/// <summary>
		/// Looked up once by the "Controls_CharacterMovement" tag and then cached, so a tagged
		/// object carrying this component must be in the scene before first use.
		/// </summary>
		public static Controls_CharacterMovement shared {
			get {
				if (_shared == null) {
					_shared = GameObject.FindWithTag("Controls_CharacterMovement").GetComponent<Controls_CharacterMovement>();
				}
				return _shared;
			}
		}
		private static Controls_CharacterMovement _shared;
		
		// public
		[HideInInspector] public Transform __characterTransform__;
		[HideInInspector] public Transform __ghostCharacterTransform__;
		[HideInInspector] public Transform __casetteTransform;
		[HideInInspector] public GameObject character;
		[HideInInspector] public Animator characterAnimator;
		[HideInInspector] public GameObject casette;
		public GameObject pathPositionIndicator;
		public float speed = 20;
		public float runSpeed = 40;
		[HideInInspector] public float currentSpeed;
		public float minimumDistanceToMove = 5.0f;
		public float waypointStepTreshold = 2.0f;
		/// <summary>
		/// Fraction of the remaining gap to the ghost that the visible character closes each frame;
		/// 0.08 closes 8% per frame, and headingFilter does the same for rotation.
		/// </summary>
		[Range(0.0f, 1.0f)] public float moveFilter = 0.08f;
		[Range(0.0f, 1.0f)] public float headingFilter = 0.08f;
		public EasingType velocityEasingType;
		public LayerMask raycastMask;
		public GameObject ghostCharacter;
		public GameObject waypointDebugSphere;
		public GameObject lastWaypointDebugSphere;
		/// <summary>
		/// Index into pathNodes of the node the ghost walks toward, with -1 meaning no path;
		/// lastNodeIndex is where the walk ends and can be pulled earlier than the path's end.
		/// </summary>
		public int targetNodeIndex = -1;
		public int lastNodeIndex = -1;
		[HideInInspector] public bool isCustomAnim;
		public bool stickDebugMessages;
		/// <summary>
		/// While true, AlignedPositionForPosition hands positions back unchanged and casts no
		/// ground ray.
		/// </summary>
		private bool alignPlayerVerical = true;
		private List<GraphNode> pathNodes;
		private Quaternion lookAtRotation;
		private float velocity;
		public bool _isWalking;
		
		private Vector3 previousCharacterLocalPosition;
		private float raycastDistance = 9.0f;
		
		private float idleTime;

		#region Getters
		private GraphNode targetNode {
			get {
				return pathNodes[targetNodeIndex];
			}
		}

		private bool isTargetingLastNode {
			get {
				return (targetNodeIndex >= (lastNodeIndex - 1));
			}
		}
		private bool isWalking {
			get {
				return _isWalking;
			}
			set {
				_isWalking = value;
				characterAnimator.SetBool("IsWalking", value);
			}
		}
		private Vector3 ghostCharacterPosition {
			get {
				return __ghostCharacterTransform__.position;
			}
		}
		#endregion
			
			
		#region Unity
		void Awake () {
			character = Instantiate(Resources.Load("Controls_CharacterMovement/Solmevex (Character)", typeof(GameObject))) as GameObject;
			characterAnimator = character.GetComponentInChildren<Animator>();
			casette = GameObject.FindWithTag("Casette");
			__characterTransform__ = character.GetComponent<Transform>();
			__ghostCharacterTransform__ = ghostCharacter.GetComponent<Transform>();
			__casetteTransform = casette.GetComponent<Transform>();
		}
		
		/// <summary>
		/// After a level loads, this ends all running action lists and puts the game state back to
		/// Normal, which Controls_Touches requires before it accepts taps, then re-enables
		/// navigation.
		/// </summary>
		void OnLevelWasLoaded(int level) {
			var gameEngine = GameObject.FindWithTag("GameEngine");
			var actionManager = gameEngine.GetComponent<AC.ActionListManager>();
			actionManager.KillAllLists();
			var persistentEngine = GameObject.FindWithTag("PersistentEngine");
			var stateHandler = persistentEngine.GetComponent<StateHandler>();
			stateHandler.gameState = AC.GameState.Normal;
			ResumeNavigation();
		}
		
		
		void Start () {
			__ghostCharacterTransform__.position = __characterTransform__.position;
		}
		#endregion
		
		
		/// <summary>
		/// Null or empty paths are ignored. The node list is copied, and the target then moves from
		/// node 0 to node 1, since node 0 is the path's start; with a one-node path, index 0 stays
		/// both target and last.
		/// </summary>
		public void MoveAlongPath(Path path_, bool run) {
			if (path_ == null) {
				return;
			}
			if (path_.path.Count <= 0) {
				return;
			}
			Stop();
			pathNodes = new List<GraphNode>(path_.path);
			targetNodeIndex = 0;
			lastNodeIndex = (pathNodes.Count - 1);
			currentSpeed = run ? runSpeed : speed;
			StepToNextNodeIfAny();
		}
		
		private void StepToNextNodeIfAny() {
			if (targetNodeIndex == -1) {
				return;
			}
			if (targetNodeIndex < lastNodeIndex) {
				targetNodeIndex++;
			}
		}
		
		#region Controls
		public void Stop() {
			targetNodeIndex = -1;
			lastNodeIndex = -1;
		}
		#endregion

		
		#region Platforms		
		/// <summary>
		/// Acts only when both nodes lie on the remaining path. With previousNodeIndex as the node
		/// last reached, take path 0..6 with target 3 (previous 2): a break at 1-2 is behind and
		/// ignored, a break at 2-3 is the segment being walked, and a break at 4-5 sets
		/// lastNodeIndex to 4, so the walk ends before the gap.
		/// </summary>
		public void NodeConnectionBroken(GraphNode nodeA, GraphNode nodeB, Puzzles_Platform platformA, Puzzles_Platform platformB) {
			if (targetNodeIndex == -1) {
				return;
			}
			var isRelevant = (isPathNode(nodeA) && isPathNode(nodeB));
			if (! isRelevant) {
				return;
			}
			int indexA = pathNodes.IndexOf(nodeA);
			int indexB = pathNodes.IndexOf(nodeB);
			int firstNodeIndex = Mathf.Min(indexA, indexB);
			int secondNodeIndex = Mathf.Max(indexA, indexB);
			var firstPlatform = (firstNodeIndex == indexA) ? platformA : platformB;
			var secondPlatform = (firstNodeIndex == indexA) ? platformB : platformA;
			if (stickDebugMessages) {
				Debug.Log(name + ": firstPlatform(" + firstPlatform + ") secondPlatform(" + secondPlatform + ")");			
			}
			var isMatchingStick = (Player_Sticks.shared.currentStick == firstPlatform.playerStick);
			int previousNodeIndex = (targetNodeIndex - 1);
			if (stickDebugMessages) {
				Debug.Log(name + ": previousNodeIndex(" + previousNodeIndex + ") firstNodeIndex(" + firstNodeIndex + ") secondNodeIndex(" + secondNodeIndex + ")");
			}
			var isWalkedPathConnection = (secondNodeIndex <= previousNodeIndex);
			if (isWalkedPathConnection) {
				if (stickDebugMessages) {
					Debug.Log(name + ": Walked path broken behind, do nothing.");
				}
				return;
			}
			if (stickDebugMessages) {
				Debug.Log(name + ": Walked path broken (" + firstPlatform.name + ")-(" + secondPlatform.name + ")");				
			}
			// The break is on the segment under the character. If the current stick is
			// firstPlatform's, the walk is cut back to the previous node, firstPlatform's stick is
			// added and secondPlatform's removed. Otherwise the path is kept, secondPlatform's
			// stick is added and firstPlatform's removed.
			var isWalkingDirectlyOnNode = (firstNodeIndex == previousNodeIndex);
			if (isWalkingDirectlyOnNode) {
				if (isMatchingStick) {
					targetNodeIndex = previousNodeIndex;
					lastNodeIndex = previousNodeIndex;
					if (stickDebugMessages) {
						Debug.Log(name + ": Stick behind (" + firstPlatform.name + ")");
					}
					Player_Sticks.shared.AddStick(firstPlatform.playerStick);
					Player_Sticks.shared.RemoveStick(secondPlatform.playerStick);
				}
				else {	
					if (stickDebugMessages) {
						Debug.Log(name + ": Stick forward (" + secondPlatform.name + ")");
					}
					Player_Sticks.shared.AddStick(secondPlatform.playerStick);
					Player_Sticks.shared.RemoveStick(firstPlatform.playerStick);
				}
			}
			else {
				lastNodeIndex = firstNodeIndex;
			}
		}
		
		public void NodeHasDisabled(GraphNode node_) {
		}
		
		/// <summary>
		/// True only for a non-null node found in pathNodes whose first index is not past
		/// lastNodeIndex, so links beyond a shortened end are ignored.
		/// </summary>
		private bool isPathNode(GraphNode node_) {
			if (node_ == null) {
				return false;
			}
			var _isPathNode = pathNodes.Contains(node_);
			if (! _isPathNode) {
				return false;
			}
			int index = pathNodes.IndexOf(node_);
			if (index > lastNodeIndex) {
				return false;
			}
			return true;
		}
		#endregion

		private void Update () {
			isWalking = (targetNodeIndex != -1);
			if (isWalking) {
				Vector3 targetPosition = (Vector3)targetNode.position;
				Vector3 positionDifference = (targetPosition - ghostCharacterPosition).normalized;
                float tick = Time.deltaTime * currentSpeed;
                Vector3 moveVector = positionDifference * tick;
				pathPositionIndicator.transform.position = targetPosition;
				// A zero direction occurs when the ghost sits on the target; in that case the
				// previous facing is kept instead of building a look rotation from a zero vector.
				bool needsTo_lookAt = (positionDifference != Vector3.zero);
				if (needsTo_lookAt) {
					lookAtRotation = Quaternion.LookRotation(positionDifference, Vector3.up);
				}
				float eulerAnglesY = lookAtRotation.eulerAngles.y;
				Quaternion rotationY = Quaternion.Euler(new Vector3(__characterTransform__.rotation.eulerAngles.x, eulerAnglesY, __characterTransform__.rotation.eulerAngles.z));
				var distanceToTarget = Vector3.Distance(ghostCharacterPosition, (Vector3)targetNode.position);
				Vector3 ghostPosition = ghostCharacterPosition + moveVector;
				// Snaps to the node when the ghost is within the larger of one frame's step and
				// waypointStepTreshold, so a fast step can't overshoot it. At speed 20 and 0.02 s
				// per frame the step is 0.4, so the threshold of 2 decides.
				bool needsTo_stepToNextNode = distanceToTarget < Mathf.Max(tick, waypointStepTreshold);
				if (needsTo_stepToNextNode) {
					ghostPosition = targetPosition;
				}
				Vector3 alignedGhostPosition = AlignedPositionForPosition(ghostPosition);
				__ghostCharacterTransform__.position = alignedGhostPosition;
				__characterTransform__.position = AlignedPositionForPosition(Vector3.Lerp(__characterTransform__.position, alignedGhostPosition, moveFilter));
				__characterTransform__.rotation = Quaternion.Lerp(__characterTransform__.rotation, rotationY, headingFilter);
				CalculateVelocity();
				// At the last node, Stop sets -1 and StepToNextNodeIfAny then does nothing;
				// otherwise the target moves on.
				if (needsTo_stepToNextNode) {
					if (targetNodeIndex == lastNodeIndex) {
						Stop();
					}
					StepToNextNodeIfAny();
				}
				idleTime = 0.0f;
				if (targetNodeIndex != -1) {
					waypointDebugSphere.transform.position = (Vector3)targetNode.position;
					waypointDebugSphere.SetActive(true);
				}
				if (lastNodeIndex != -1) {
					lastWaypointDebugSphere.transform.position = (Vector3)pathNodes[lastNodeIndex].position;
					lastWaypointDebugSphere.SetActive(true);
				}
			}
			else {	
				__characterTransform__.position = Vector3.Lerp(__characterTransform__.position, __ghostCharacterTransform__.position, moveFilter);
				HandleIdleBored();
				waypointDebugSphere.SetActive(false);
				lastWaypointDebugSphere.SetActive(false);
			}
		}
		
		/// <summary>
		/// Takes the horizontal distance moved since the last walking frame, divides it by a
		/// full-speed step and clamps the result to 0..1. Moving 0.3 at speed 20 and 0.02 s gives
		/// 0.3 / 0.4 = 0.75 before easing. The previous position is stored only on walking frames.
		/// </summary>
		private void CalculateVelocity() {
			velocity = (__characterTransform__.localPosition - previousCharacterLocalPosition).xz().magnitude / (currentSpeed * Time.deltaTime);
			velocity = Mathf.Clamp01(velocity);
			velocity = velocity.ValueWithEasingType(velocityEasingType);
			characterAnimator.SetFloat("Velocity", velocity);
			previousCharacterLocalPosition = __characterTransform__.localPosition;
		}
		
		/// <summary>
		/// Counts time in the Idle state while no custom animation plays. Past 5 seconds it sets
		/// BoredBlend to 0 or 1 (integer Random.Range excludes 2), cross-fades to Bored and
		/// restarts the count.
		/// </summary>
		private void HandleIdleBored() {
			bool _isIdle = characterAnimator.GetCurrentAnimatorStateInfo(0).IsName("Idle");
			if (_isIdle && (isCustomAnim == false)) {
				idleTime += Time.deltaTime;
				if (idleTime > 5.0f) {
					characterAnimator.SetFloat("BoredBlend", Random.Range(0, 2));
					characterAnimator.CrossFade("Bored", 0.1f);
					idleTime = 0.0f;
				}
				
			}
			else {
				idleTime = 0.0f;
			}
		}
		/// <summary>
		/// Casts downward from raycastDistance above the point for twice that distance against
		/// raycastMask. It returns the hit point, or the input when nothing is hit.
		/// </summary>
		private Vector3 AlignedPositionForPosition(Vector3 position) {
			if (alignPlayerVerical) {
				return position;
			}
			float endDistance = raycastDistance;
			float startDistance = raycastDistance;
			Ray ray = new Ray();
		    ray.origin = position + (Vector3.up * endDistance);
		    ray.direction = Vector3.down;
		    Debug.DrawLine(ray.origin, ray.origin + (ray.direction * (endDistance + startDistance)));	
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, (endDistance + startDistance), raycastMask)) {
            	return hit.point;
			}
			return position;
		}
		#region Navigation
		public void TakeAwayControl() {
			Stop();
			SuspendNavigation();
		}
		
		public void GiveBackControl() {
			ResumeNavigation();
		}
		
		public void SuspendNavigation() {
			Controls_PathFinding.shared.enabled = false;
			Controls_Touches.shared.gameObject.SetActive(false);
		}
		
		public void ResumeNavigation() {
			Controls_PathFinding.shared.enabled = true;
			Controls_Touches.shared.gameObject.SetActive(true);
		}
		#endregion
	}
}
