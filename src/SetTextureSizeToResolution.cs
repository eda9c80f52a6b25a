/*
 * On awake, sizes the GUITexture to a square half the current resolution's height, offset by a
 * quarter and 0.3 of that height.
 */
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class SetTextureSizeToResolution : MonoBehaviour {

	GUITexture texture;
	
	void Awake () {
		texture = GetComponent<GUITexture>();
		
		if(texture) {
			// At a height of 1080 this gives an inset at (270, 324) of size 540 by 540.
			Rect r = new Rect(Screen.currentResolution.height / 4f, Screen.currentResolution.height * 0.3f, Screen.currentResolution.height / 2f, Screen.currentResolution.height / 2f);
			texture.pixelInset = r;
		}
	}
}
