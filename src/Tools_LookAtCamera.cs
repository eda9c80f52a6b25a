using UnityEngine;

/// <summary>
/// Turns the object each frame so its forward axis points at the main camera.
/// </summary>
public class Tools_LookAtCamera : MonoBehaviour {
	
	void Update () {
        transform.LookAt(Camera.main.transform.position);
	}
}
