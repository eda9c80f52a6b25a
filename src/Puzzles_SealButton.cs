/*
 * Makes a three-stop horizontal slider: dragging moves this button and its influencedButtons along
 * local x within -0.55 to 0.55. Releasing snaps each one to the nearest stop and records state 0,
 * 1 or 2.
 */
using UnityEngine;

public class Puzzles_SealButton : MonoBehaviour {
	public Puzzles_SealButton[] influencedButtons;
	public int currentState = 1;
	private Vector3 lastMouseTouchDownPos;
	
	Vector3 mouseOffset;
	
	/// <summary>
	/// xPos1 is left at 0, so the middle stop is the local origin.
	/// </summary>
	float xPos1;
	float xPos0 = -0.55f;
	float xPos2 = 0.55f;

	void Start () {

	}
	
	void Update () {

	}
	
	void OnMouseDown() {
		lastMouseTouchDownPos = Input.mousePosition;
	}
				
	// Called when the user has moved his mouse while holding it over the object.
	void OnMouseDrag() {
		// Moves of 0.1 pixels or less are ignored; the reference point advances on each accepted
		// move, so each offset covers one step only.
		if(((lastMouseTouchDownPos) - (Input.mousePosition)).magnitude > 0.1f) {
			mouseOffset = lastMouseTouchDownPos - Input.mousePosition;
			lastMouseTouchDownPos = Input.mousePosition;
			
			SetPosition(transform);
			
			// Influenced buttons follow only while this one is strictly between the ends; once it
			// reaches -0.55 or 0.55 they stop moving with it.
			if(transform.localPosition.x <= xPos0)
				transform.localPosition = new Vector3(xPos0, transform.localPosition.y, transform.localPosition.z);
			else if(transform.localPosition.x >= xPos2)
				transform.localPosition = new Vector3(xPos2, transform.localPosition.y, transform.localPosition.z);
			else {
				foreach(Puzzles_SealButton influenced in influencedButtons)
					SetPosition(influenced.transform);
			}
		}
	}
	
	// Called when the mouse is released or the user removes his finger from the screen
	void OnMouseUp() {
		Snap();
	}
	
	void SetPosition(Transform t) {
		// The offset is previous minus current, so dragging 100 pixels right gives an x of -100
		// and moves the button +0.3 in local x.
		t.localPosition = new Vector3(t.localPosition.x  - (mouseOffset.x * 0.003f), t.localPosition.y, t.localPosition.z);
		  
		if(t.localPosition.x <= xPos0)
			t.localPosition = new Vector3(xPos0, t.localPosition.y, t.localPosition.z);
		else if(t.localPosition.x >= xPos2)
			t.localPosition = new Vector3(xPos2, t.localPosition.y, t.localPosition.z);
	}
	
	void Snap() {	
		foreach(Puzzles_SealButton influenced in influencedButtons)
			SnapOneTransform(influenced);
		
		SnapOneTransform(this);	
				
	}
	
	void SnapOneTransform(Puzzles_SealButton p) {
		float distFromLeft = Mathf.Abs(p.transform.localPosition.x - xPos0);
		float distFromMiddle = Mathf.Abs(p.transform.localPosition.x - xPos1);
		float distFromRight = Mathf.Abs(p.transform.localPosition.x - xPos2);
		
		// Strict comparisons send ties to the middle: at x = -0.275 both distances are 0.275, so
		// the state becomes 1, while x = -0.3 snaps left to state 0.
		if(distFromLeft < distFromMiddle) {
			p.transform.localPosition = new Vector3(xPos0, p.transform.localPosition.y, p.transform.localPosition.z);
			p.currentState = 0;
		}
		else if(distFromRight < distFromMiddle) {
			p.transform.localPosition = new Vector3(xPos2, p.transform.localPosition.y, p.transform.localPosition.z);
			p.currentState = 2;
		}
		else {
			p.transform.localPosition = new Vector3(xPos1, p.transform.localPosition.y, p.transform.localPosition.z);
			p.currentState = 1;
		}
	}
}
