/*
 * Pushes its fog distances, fog colour and ambient colour into RenderSettings every frame and
 * whenever gizmos are drawn, so edits also show in the editor.
 */
using UnityEngine;



public class Tool_rendersettings : MonoBehaviour {

    public float fogStartDistance;
    public float fogEndDistance;

    /// <summary>
    /// new Vector4(0, 0, 0) has a w of 0, so the default colour is transparent black.
    /// </summary>
    public Color FColor  = new Vector4(0, 0, 0);
    public Color AmbColor = new Vector4(0, 0, 0);




	void OnDrawGizmos () {
        Apply();

	}
	
	// Update is called once per frame
	void Update () {
        Apply();
	}

    public void Apply()
    {
        RenderSettings.fogStartDistance = fogStartDistance;
        RenderSettings.fogEndDistance = fogEndDistance;
        RenderSettings.fogColor = FColor;
        RenderSettings.ambientLight = AmbColor;
    }
}
