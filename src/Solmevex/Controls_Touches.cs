/*
 * Reads a left mouse press while the game state is Normal and raycasts it from the main camera.
 * The hit is forwarded to Controls_PathFinding, and a second press within doubleTapInterval is
 * flagged as a double tap.
 */
using UnityEngine;

namespace Solmevex {
	public class Controls_Touches : MonoBehaviour {		
		public static Controls_Touches shared {
			get {
				if (_shared == null) {
					_shared = GameObject.FindWithTag("Controls_Touches").GetComponent<Controls_Touches>();
				}
				return _shared;
			}
		}
		private static Controls_Touches _shared;
		public float raycastLength = 1000.0f;
		public LayerMask raycastingLayerMask;
		public float doubleTapInterval = 0.5f;
		private float tapTime;
		private StateHandler stateHandler;
		
		void Start () {
			stateHandler = GameObject.FindWithTag("PersistentEngine").GetComponent<StateHandler>();
		}
		
		void Update () {
			var isInActionScene = !(stateHandler.gameState == AC.GameState.Normal);
			if (Input.GetMouseButtonDown(0) && !isInActionScene) {
				float deltaTime = Time.time - tapTime;
				bool isDoubleTouch = (deltaTime < doubleTapInterval);
				bool masked = false;
				RaycastHit hit = RayCastTouch(ref masked);
				if (masked == false) {
					return;
				}
				if (isDoubleTouch) {
					Controls_PathFinding.shared.ProcessTouch(hit.point, hit.normal, true);
					// Clearing the tap time makes a third quick press a single tap again. With an
					// interval of 0.5, presses at 10.0 and 10.3 make a double, and one at 10.5 is
					// a single.
					tapTime = 0;
				}
				else {
					Controls_PathFinding.shared.ProcessTouch(hit.point, hit.normal, false);
					tapTime = Time.time;
				}
			}
		}
		
		
		
		#region Raycasting
		/// <summary>
		/// The ray hits any layer, and masked is set only if the nearest collider's layer is in
		/// raycastingLayerMask, so other colliders in front block the tap.
		/// </summary>
		private RaycastHit RayCastTouch(ref bool masked) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        	RaycastHit hit;
            if (Physics.Raycast(ray, out hit, raycastLength)) {
                if (colliderIsInLayerMask(hit.collider)) {
                	masked = true;
				}
			}
			return hit;
		}
		
		private bool colliderIsInLayerMask(Collider collider) {
			return !((raycastingLayerMask.value & 1 << collider.gameObject.layer) == 0);
		}
		#endregion
	}
}
