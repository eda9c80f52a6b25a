using UnityEngine;

/**
 * This script does the following:
 * 
 * - Create a transparent TouchPlane on the fly when dragging a God Rotate object (like God Knob).
 * - Calculate the angle of drag by tracking the mouse position within this plane.
 */
namespace Solmevex
{
	public class God_Rotate_2 : Internal_Trigger
	{
		public AngularLimits angularLimits;
		private float angularRange;
		public Snap snap;
		public Movement movement;

		public float modifiedAngle = 0f;

		
		private GameObject touchPlaneObject;
		public Material draggedMaterial;
		public bool debugMode = false;
		public Material touchPlaneMaterial;

		private GameObject targetObject;
		private Material defaultMaterial;

		public GameObject touchPlaneCenterObject;
		
		private God_Rotate_Touch_Plane touchPlane = null;
		private bool everTouched = false;
		private float touchModifiedAngle = 0f;
		private float originalAngle = 0f;
		private LayerMask defaultLayer;
		private LayerMask hotspotLayer;


		//colors for it in editing
		public override Color editorColor {
			get {
				return new Color(28f / 255, 208f / 255, 156f / 255, 255f / 255);
			}
		}



		
		bool snapped = false;
		float snapAngle;

		/// <summary>
		/// Euler angles from Unity fall in 0..360, so the value returned is never negative.
		/// </summary>
		private float GetAngleFromObject() {
			if (movement.axis == Movement.Axis.X) {
				return targetObject.transform.localRotation.eulerAngles.x;
			} else if (movement.axis == Movement.Axis.Y) {
				return targetObject.transform.localRotation.eulerAngles.y;
			} else if (movement.axis == Movement.Axis.Z) {
				return targetObject.transform.localRotation.eulerAngles.z;
			}
			return targetObject.transform.localRotation.eulerAngles.z;
		}

		private void SetAngleOnObject(float angle) {
			Vector3 rotation = targetObject.transform.localRotation.eulerAngles;
			if (movement.axis == Movement.Axis.X) {

				targetObject.transform.Rotate(new Vector3((angle - targetObject.transform.localRotation.eulerAngles.x) , 0f, 0f));
			}
			if (movement.axis == Movement.Axis.Y) {
				targetObject.transform.localRotation = Quaternion.Euler(new Vector3(rotation.x, angle, rotation.z));
			}
			if (movement.axis == Movement.Axis.Z) {
				targetObject.transform.localRotation = Quaternion.Euler(new Vector3(rotation.x, rotation.y, angle));
			}
		}

		protected override void OnStart()
		{
			targetObject = gameObject;
			originalAngle = GetAngleFromObject();
			
			// Completion is modifiedAngle / angularRange; with the defaults, -360 - 0 = -360, so a
			// drag of -180 gives 0.5.
			angularRange = angularLimits.topLimit - angularLimits.bottomLimit;
			defaultLayer = LayerMask.NameToLayer("Default");
			hotspotLayer = LayerMask.NameToLayer("Hotspot");
		}

		private void OnMouseDown()
		{
			
			if (!activation.isActive) return;

			CreateTouchPlane ();
			// The drag angle is added to the angle held when the press began, so every drag
			// continues on from where the previous one ended.
			touchModifiedAngle = modifiedAngle;
			everTouched = true;
			snapped = false;

			// Kept so the material can be restored on release.
			defaultMaterial = renderer.material;
			renderer.material = draggedMaterial;
			
		}

		private void CreateTouchPlane()
		{
			Debug.Log (name + ".CreateTouchPlane()");
			

			// A thin 100x1x100 cube placed on the TouchPlane layer gives the mouse ray a surface
			// at right angles to the rotation axis.
			touchPlaneObject = GameObject.CreatePrimitive(PrimitiveType.Cube);
			touchPlaneObject.name = name + " Touch Plane";
			touchPlaneObject.layer = LayerMask.NameToLayer("TouchPlane");
			
			
			SetupTouchPlaneObject();
			
			// Enable Renderer for debugging
			if(debugMode)
				touchPlaneObject.renderer.material = touchPlaneMaterial;
			else
				touchPlaneObject.renderer.enabled = false;
			
			touchPlane = touchPlaneObject.AddComponent<God_Rotate_Touch_Plane>();
			touchPlane.godRotate = this;
			touchPlane.ShouldStartDrag();
			
		}
		
		private void DestroyTouchPlane()
		{
			Debug.Log (name + ".DestroyTouchPlane()");
			// The link is cleared before destroying so that a late Update on the plane cannot call
			// back into this knob.
			touchPlane.godRotate = null;
			Destroy(touchPlane);
			Destroy(touchPlaneObject);
			touchPlane = null;
			touchPlaneObject = null;
		}

		public void OnTouchPlaneDrag(float dragAngle)
		{
			Debug.Log (name + ".OnTouchPlaneDrag(`" + dragAngle + "`)" );
			modifiedAngle = touchModifiedAngle + dragAngle;
			
			if(angularLimits.useLimits){
				bool wrapAround = angularLimits.topLimit < angularLimits.bottomLimit;
				// When topLimit is below bottomLimit the bounds are swapped, because Clamp expects
				// min before max.
				if (wrapAround ) { //special case when topLimit is inside negatives and bottomLimit is 0 or positive
					modifiedAngle = Mathf.Clamp(modifiedAngle, angularLimits.topLimit, angularLimits.bottomLimit);
				} else { //normal clamp
					modifiedAngle = Mathf.Clamp(modifiedAngle, angularLimits.bottomLimit, angularLimits.topLimit);
				}
			}
			
			SetAngleOnObject(originalAngle + modifiedAngle);
			UpdateCompletion();
		}

		private void OnMouseUp()
		{
			// Only a press that made a touch plane is released, even if the knob was deactivated
			// during the drag.
			if (touchPlane == null) return;


			DestroyTouchPlane();
			
			renderer.material = defaultMaterial;//start knob snap back	
			float angle = GetAngleFromObject();
			
			// Re-captures the rotation so the actor does not fall back to an older pose.
			if(actor != null) actor.CaptureOriginalRotation();//fixes actor falling back
			
			if (snap.snap) {
				// Snapping happens only within treshold of a multiple of snap.angle. With angle 90
				// and treshold 45, 100° gives 1.11, and a difference of 0.11 < 0.5 snaps it to 90.
				float nearestAngle = angle / snap.angle;
				float floor = Mathf.Floor(nearestAngle);
				float difference = nearestAngle - floor;
				float minimumToSnap = snap.treshold / snap.angle;
				bool snapToFloor = difference < 0.5f && difference < minimumToSnap;
				bool snapToCeil = difference >= 0.5f && difference > 1 - minimumToSnap;
				
				snapped = snapToFloor || snapToCeil;
				if (snapped) {
					snapAngle = (snapToFloor ? floor : floor + 1) * snap.angle;
					OnSnap(modifiedAngle + snapAngle - angle);
				}
			}
		}

		protected virtual void OnSnap(float snappedAngle) {} // snappedAngle: modifiedAngle once the snap ends
		/** Calculates and sets completion value for God Trigger. Should be called after the angle is set */
		private void UpdateCompletion()
		{
			float completion = modifiedAngle / angularRange;
			
			SetCompletion(completion);
		}

		private void Update() {
			
			// Only active knobs sit on the Hotspot layer.
			gameObject.layer = activation.isActive ? hotspotLayer : defaultLayer;
			
			if (!activation.isActive) return;
			
			if (!everTouched) return;
			
			if (snapped) {
				float angle = GetAngleFromObject();
				// Each frame closes snapAnimationFilter of the remaining gap, and modifiedAngle
				// follows the same change so completion stays in step.
				float newAngle = Mathf.Lerp(angle, snapAngle, movement.snapAnimationFilter);
				float angleDiff = newAngle - angle;
				
				SetAngleOnObject(newAngle);
				modifiedAngle += angleDiff;
				UpdateCompletion();
				float snapTarget = 0.05f;
				// Once within 0.05° the snap ends on the snap angle itself.
				if (newAngle < snapAngle + snapTarget && newAngle > snapAngle - snapTarget) {
					Debug.Log (name + " snap completion");
					snapped = false;
					modifiedAngle += snapAngle - newAngle;
					SetAngleOnObject(snapAngle);
					UpdateCompletion();
					if(actor != null) actor.CaptureOriginalRotation();
				}
			}
		}

		#region Touch Plane Setup

		private void SetupTouchPlaneObject()
		{

				
				touchPlaneObject.transform.position = touchPlaneCenterObject.transform.position;
				float size = 100.0f;
				
				Vector3 vectorSize = new Vector3 (size, 1f, size);
				
				if (movement.axis == Movement.Axis.X) {
					touchPlaneObject.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 90));
				}
				
				if (movement.axis == Movement.Axis.Y) {
					touchPlaneObject.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
				}
				
				if (movement.axis == Movement.Axis.Z) {
					touchPlaneObject.transform.rotation = Quaternion.Euler(new Vector3(90f, 0f, 0f));
				}
				
					
				
				touchPlaneObject.transform.localScale = vectorSize;
				

		}
		
		#endregion
		
		[System.Serializable]
		public class AngularLimits {
			public float bottomLimit = 0;
			/* whether or not to pay attention to "topLimit" and "bottomLimit" values
			 *
			 * Without limits the knob can turn indefinitely.
			 */
			public bool useLimits = true;
			
			public float topLimit = -360; //Note: may be lesser or greater than bottom limit
		}

		[System.Serializable]
		public class Snap {
			public bool snap = true;
			public float angle = 90; //angle on which the knob wants to be aligned to
			public float treshold = 45; //size of the areas in which snapping should work
		}
		
		[System.Serializable]
		public class Movement {
			public enum Axis {X, Y, Z}
			public Axis axis = Axis.Y;
			/* multiplier for the drag strength */
			public float dragAngularStrength = 0.5f;
			
			public float decelerationAnimationFilter = 0.85f;
			public float snapAnimationFilter = 0.65f;
		}
		
	}
}
