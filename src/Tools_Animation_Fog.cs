/*
 * Copies the fog distances into RenderSettings every frame and on gizmo drawing, so the editor
 * view follows the values too.
 */
using UnityEngine;

public class Tools_Animation_Fog : MonoBehaviour {
	public float fogStartDistance;
	public float fogEndDistance;
	
	void OnDrawGizmos () {
        Apply();
	}

    void Update() {
        Apply();
    }

    public void Apply () {
        RenderSettings.fogStartDistance = fogStartDistance;
        RenderSettings.fogEndDistance = fogEndDistance;
    }
}
