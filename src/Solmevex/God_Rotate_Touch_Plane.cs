using UnityEngine;

/** Calculates the angle of dragging within the attached plane
 * 
 * Delegates the event handling to God_Rotate by calling "OnTouchPlaneDrag(float dragAngle)".
 */
namespace Solmevex
{
	public class God_Rotate_Touch_Plane : MonoBehaviour
	{
		public LayerMask touchLayerMask;
		
		public God_Rotate_2 godRotate = null;
		
		private bool shouldStartDrag = false;
		private bool dragged = false;
		private Vector3 touchVector = Vector3.zero;
		private Vector3 touchPosition = Vector3.zero;
		private Vector3 previousDragVector = Vector3.zero;
		
		/// <summary>
		/// Starting at zero makes the first frame see a mouse move, so the first drag angle is
		/// applied.
		/// </summary>
		private Vector2 previousMousePosition = Vector2.zero; // Needs to be initialized with this value because of problem #1
		
		public float angle = 0;
		
		void Start()
		{
			// The ray only hits touch planes, so the knob and other scene objects cannot steal the
			// drag point.
			touchLayerMask = (1 << LayerMask.NameToLayer("TouchPlane"));
		}
		
		public void ShouldStartDrag()
		{
			shouldStartDrag = true;
		}
		
		/// <summary>
		/// Runs on the plane's first Update and not from ShouldStartDrag, so the plane has its
		/// final transform before the first raycast.
		/// </summary>
		public void StartDrag()
		{
			touchPosition = planeMousePosition();
			touchVector = touchPosition - center;
			previousDragVector = touchVector;
			dragged = true;
			shouldStartDrag = false;
			angle = 0;
		}
		
		private Vector3 center
		{
			get
			{
				return transform.position;
			}
		}
		
		private Vector3 planeMousePosition()
		{
			float distanceToCenter = Vector3.Distance(Camera.main.transform.position, transform.position);
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			RaycastHit hit;
			// The range reaches 100 units past the plane centre, so a hit within the plane's
			// 100-unit extent is still found.
			if(Physics.Raycast(ray, out hit, distanceToCenter + 100, touchLayerMask))
			{
				return hit.point;
			}
			
			// A miss returns Vector3.zero, which callers use as a "no hit" marker; a real hit at
			// the world origin is treated the same way.
			return Vector3.zero;
		}
		
		/// <summary>
		/// The angle between the vectors' two components in the plane, signed by the cross product
		/// along the chosen axis. The result runs from -180 to 180.
		/// </summary>
		float SignedAngle(Vector3 a, Vector3 b)
		{
			float angle = 0f;
			float sign = 1f;
			
			if (godRotate.movement.axis == God_Rotate_2.Movement.Axis.X) {
				angle = Vector2.Angle(a.zy(), b.zy());
				sign = Mathf.Sign (Vector3.Cross(a, b).x);
				return angle * sign;
				
			} else if (godRotate.movement.axis == God_Rotate_2.Movement.Axis.Y) {
				angle = Vector2.Angle(a.zx(), b.zx());
				sign = Mathf.Sign (Vector3.Cross(a, b).y);
				return angle * sign;
			} else if (godRotate.movement.axis == God_Rotate_2.Movement.Axis.Z) {
				angle = Vector2.Angle(a.xy(), b.xy());
				sign = Mathf.Sign (Vector3.Cross(a, b).z);
				return angle * sign;
				
			} 
			
			return angle * sign;
		}
		
		void Update()
		{
			if(shouldStartDrag)
			{
				StartDrag();
			}
			
			if(dragged)
			{
				/* PROBLEM #1 - Drag Stops when touch plane stops moving
				 * 
				 * When the mouse stops moving the script doesn't update the angle value.
				 * To bypass this problem, only the angle every time that the mouse moves.
				 * 
				 */
				Vector2 mousePosition = Input.mousePosition;
				bool mouseMoved = mousePosition != previousMousePosition; // Only moves the object when the mouse moves
				if(mouseMoved)
				{
					Vector3 touchPlaneVector = planeMousePosition();
					if(touchPlaneVector != Vector3.zero)
					{ // Doesn't move when it is not touching the Plane
						Vector3 currentVector = touchPlaneVector - center;
						Vector3 currentCross = Vector3.Cross(currentVector, previousDragVector);
						float dragAngle = SignedAngle(currentVector, previousDragVector);
						Debug.Log(name + ".Update().dragAngle: " + dragAngle);
						
						// Per-move angles are summed, so the total can pass 360 over a long drag
						// instead of wrapping.
						angle -= dragAngle;
						// Moves the object
						godRotate.OnTouchPlaneDrag(angle);
						
						previousDragVector = currentVector;
						Debug.DrawLine(center, center + touchVector.normalized * 40, Color.blue);
						Debug.DrawLine(center, center + currentVector.normalized * 40, Color.red);
						Debug.DrawLine(center, center + currentCross.normalized * 40, Color.white);
					}
				}
				previousMousePosition = mousePosition;
			}
		}
		
		/// <summary>
		/// Fires only if the release lands on this plane's collider.
		/// </summary>
		void OnMouseUp()
		{
			dragged = false;
			Debug.Log ("Release");
		}
	}
}
