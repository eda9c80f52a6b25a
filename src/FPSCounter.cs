using UnityEngine;

public class FPSCounter : MonoBehaviour {
	
	public bool debugMode = false;
	
	public int targetFPS = 30; // Default target frame rate is 30 frames per second.
	public bool showLabel = true; // Show FPS calculations in-game?
	public bool setTargetFrameRate = true; // Sets the custom targetFPS setting.
	
	public float size = 100;
	public Vector2 padding = new Vector2(15, 8);
	
	[HideInInspector] // The current frames per second.
	public float currentFPS;
	private float deltaTime = 0;

	void Start () {
		if(setTargetFrameRate)
			Application.targetFrameRate = targetFPS;
	}

	void Update () {
		if(!debugMode)
			return;
		
		// A moving average that moves 10% toward the latest frame time. For example, 0.033 with a
		// 0.016 frame becomes 0.0313.
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
	}
	
	void OnGUI () {
		if(!debugMode)
			return;
		
		int width = Screen.width, height = Screen.height;
		// This local hides the public size field. A height of 1080 gives 10, so the font is 20 px
		// and the label sits at 150, 80.
		int size = height / 100;
		int offset = size * 2;

		float deltaMiliseconds = deltaTime * 1000.0f;
		currentFPS = 1.0f / deltaTime;

		string text = string.Format("{0:0.0} ms ({1:0.} fps)", deltaMiliseconds, currentFPS); // Difference in miliseconds between current and last frame as well as frames per second.

		if(showLabel) {
			GUIStyle style = new GUIStyle();
			style.alignment = TextAnchor.UpperLeft;
			style.fontSize = offset;
			style.normal.textColor = Color.white;
			Rect labelRect = new Rect(size * padding.x, size * padding.y, width - size, offset);
			GUI.Label(labelRect, text, style);
		}
	}
}
