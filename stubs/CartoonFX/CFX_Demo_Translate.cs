// Stand-in for Cartoon FX's demo mover CFX_Demo_Translate: while enabled, moves the object along `direction`
// at `speed` units per second.
using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour {
	public float speed = 30f;
	public Vector3 direction = Vector3.forward;

	void Update () {
		transform.Translate(direction * speed * Time.deltaTime);
	}
}
