using UnityEngine;

/// <summary>
/// Writes offset into the shared material's main texture offset every frame, which changes every
/// renderer that uses that material.
/// </summary>
public class Tools_Material_Offset : MonoBehaviour {
	public Vector2 offset;
	public bool resetOnAwake = true;

	void Awake () {
		if (resetOnAwake) {
			offset = Vector2.zero;
			Apply();
		}
	}
	
	void Update () {
		Apply();
	}
	
	public void Apply () {
		renderer.sharedMaterial.mainTextureOffset = offset;
	}
}
