using UnityEngine;

/// <summary>
/// The material from ImageEffectBase is applied as is; no shader parameters are set here.
/// </summary>
[AddComponentMenu("Image Effects/Color Adjustments/Sepia Tone")]
[ExecuteInEditMode]
public class SepiaToneEffect : ImageEffectBase {
	// Called by the camera to apply the image effect
	void OnRenderImage (RenderTexture source, RenderTexture destination) {
		Graphics.Blit (source, destination, material); //blits the source render texture into destination texture incorporating the attached shader
	}
}
