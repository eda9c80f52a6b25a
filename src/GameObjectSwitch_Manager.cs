/*
 * Keeps one object visible among those it is asked to switch to, and draws the latest non-null
 * message as a white label every GUI pass.
 */
using UnityEngine;

public class GameObjectSwitch_Manager : MonoBehaviour {
	
	public GameObject visibleObject;
	private string _message;
	
	public void SwitchTo(GameObject gameObject_, string message) {
		// visibleObject must be set before the first call; hiding comes first, so switching to the
		// already visible object leaves it active.
		visibleObject.SetActive(false);
		gameObject_.SetActive(true);
		visibleObject = gameObject_;
		
		if(message != null)
			_message = message;
	}
	
	void OnGUI () {
		// Labels
		
		int width = Screen.width, height = Screen.height;
		// At a screen height of 1000, size is 20, so the font is 20 and the label sits at (20,
		// 65).
		int size = height / 50;
		int offset = size *3;
		
		int baseFontSize = size;
		
		int baseXPosition = size;
		int baseYPosition = offset + 5;
		
		GUIStyle style = new GUIStyle();
		style.alignment = TextAnchor.UpperLeft;
		style.fontSize = baseFontSize;
		style.normal.textColor = Color.white;
		Rect labelRect = new Rect(baseXPosition, baseYPosition, width - size, baseFontSize);
		GUI.Label(labelRect, _message, style);
	}
}
