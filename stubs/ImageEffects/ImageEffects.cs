// Stand-in for the standard assets' ImageEffects.RenderDistortion (twirl, vortex): sets "_CenterRadius"
// (centre x, y, radius x, y) and "_Angle" (radians) on the material and blits source to destination through it.
using UnityEngine;

public static class ImageEffects {
	public static void RenderDistortion (Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius) {
		material.SetVector("_CenterRadius", new Vector4(center.x, center.y, radius.x, radius.y));
		material.SetFloat("_Angle", angle * Mathf.Deg2Rad);
		Graphics.Blit(source, destination, material);
	}
}
