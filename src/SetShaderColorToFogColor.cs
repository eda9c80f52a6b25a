/*
 * Copies the scene fog colour into _RimColor of the shared material at startup.
 */
using UnityEngine;

public class SetShaderColorToFogColor : MonoBehaviour {

	void Awake () {
		if(renderer)
			renderer.sharedMaterial.SetColor("_RimColor", RenderSettings.fogColor);
	}
}
