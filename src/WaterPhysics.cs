/*
 * Wakes this object's rigidbody each frame so it never stays asleep.
 */
using UnityEngine;

public class WaterPhysics : MonoBehaviour {

	void Start () {
	
	}
	

	void Update () {
		if (gameObject.rigidbody.IsSleeping())
			gameObject.rigidbody.WakeUp();
	}	
}
