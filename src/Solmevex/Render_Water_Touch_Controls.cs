/*
 * While the object is held with the mouse, maps the cursor's screen height linearly onto world y
 * from bottomPosition to topPosition.
 */
using UnityEngine;

namespace Solmevex {
public class Render_Water_Touch_Controls : MonoBehaviour {
	
	public float topPosition = 140;
	public float bottomPosition = -80;
	
	private float distance;
	private bool dragged;
	

	// Use this for initialization
	void Start () {
		// Computed once, so later changes to either bound do not change the range.
		distance = topPosition - bottomPosition;
	}
	
	void OnMouseDown() {
		dragged = true;
	}
	void OnMouseUp() {
		dragged = false;
	}
	
	
	// Update is called once per frame
	void Update () {
		if(!dragged) {
			return;
		}
		// With the defaults distance is 220, so a cursor at half screen height gives -80 + 0.5 *
		// 220 = 30.
		float newPos = bottomPosition + ((Input.mousePosition.y) / Screen.height) * distance;
		transform.position = new Vector3(transform.position.x, newPos, transform.position.z);
	}
}

}
