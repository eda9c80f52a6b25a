using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("Image Effects/Displacement/Twirl")]
public class TwirlEffect : ImageEffectBase {
	// Vars for script
	public Vector2 radius = new Vector2(.3f,.3f);
	public float angle = 50;
	public Vector2 center = new Vector2(.5f,.5f);
	
	// Translates the parameters of the script (exposed in the inspector) to the material (shader)
	void OnRenderImage (RenderTexture source, RenderTexture destination) {
		// Runs for every rendered frame, in the editor too because of ExecuteInEditMode, so
		// inspector edits show live.
		ImageEffects.RenderDistortion (material, source, destination, angle, center, radius);
	}
}
