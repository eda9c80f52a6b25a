/*
 * Each LateUpdate sets one local Euler angle of the target from the source rigidbody's angular
 * velocity on the chosen axis.
 */
using UnityEngine;

public class Tools_Bind_Rotation_Axes : MonoBehaviour {
	public enum Axis {X, Y, Z}
	
	public Transform sourceTransform;
	public Rigidbody sourceRigidbody;
	public Axis sourceAxis = Axis.Y; 
	public float multiplier = 0.01f;
	public Transform targetTransform;
	public Axis targetAxis;
	public float add;
	
	private float sourceRotation {
		get {
			switch (sourceAxis) {
				case Axis.X: return sourceTransform.rotation.eulerAngles.x;
				case Axis.Y: return sourceTransform.rotation.eulerAngles.y;
				case Axis.Z: return sourceTransform.rotation.eulerAngles.z;
				default: return transform.rotation.eulerAngles.y;
			}
		}
	}
	
	/// <summary>
	/// Angular velocity is in radians per second, so the multiplier scales it into the target's
	/// degrees.
	/// </summary>
	private float sourceAngularVelocity {
		get {
			switch (sourceAxis) {
				case Axis.X: return sourceRigidbody.angularVelocity.x;
				case Axis.Y: return sourceRigidbody.angularVelocity.y;
				case Axis.Z: return sourceRigidbody.angularVelocity.z;
				default: return sourceRigidbody.angularVelocity.y;
			}
		}
	}
	
	private float previousSourceRotation;
	
	private float targetRotation {
		get {
			switch (targetAxis) {
				case Axis.X: return targetTransform.localRotation.eulerAngles.x;
				case Axis.Y: return targetTransform.localRotation.eulerAngles.y;
				case Axis.Z: return targetTransform.localRotation.eulerAngles.z;
				default: return targetTransform.localRotation.eulerAngles.y;
			}
		}
		// The other two angles are read back from eulerAngles, which may hand back an equivalent
		// but different triple.
		set {
			switch (targetAxis) {
				case Axis.X: targetTransform.localRotation = Quaternion.Euler(value, targetTransform.localRotation.eulerAngles.y, targetTransform.localRotation.eulerAngles.z); break;
				case Axis.Y: targetTransform.localRotation = Quaternion.Euler(targetTransform.localRotation.eulerAngles.x, value, targetTransform.localRotation.eulerAngles.z); break;
				case Axis.Z: targetTransform.localRotation = Quaternion.Euler(targetTransform.localRotation.eulerAngles.x, targetTransform.localRotation.eulerAngles.y, value); break;
			}
		}
	}

    void LateUpdate() {
        // Example: add 90, angular velocity 3 and multiplier 0.01 set the target axis to 90.03
        // degrees, replacing its value rather than accumulating.
        targetRotation = add + sourceAngularVelocity * multiplier;
    }
}
