using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("Image Effects/Displacement/Vortex")]
public class VortexEffect : ImageEffectBase {
	// Vars for script
	public Vector2 radius = new Vector2(.4f,.4f);
	public float angle = 50;
	public Vector2 center = new Vector2(.5f,.5f);

	// Translates the parameters of the script (exposed in the inspector) to the material (shader)
	void OnRenderImage (RenderTexture source, RenderTexture destination) {
		// This is the same call as the twirl effect; only the default radius differs, 0.4 instead
		// of 0.3.
		ImageEffects.RenderDistortion (material, source, destination, angle, center, radius);
	}
}
