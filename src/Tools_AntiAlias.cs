/*
 * On quality levels at or below slowQualityLevel, removes the first main-camera component named
 * AntialiasingAsPostEffect in Awake.
 */
using UnityEngine;

public class Tools_AntiAlias : MonoBehaviour {
	public enum QualityLevel {
		Fastest,
        Fast,
        Simple,
        Good,
        Beautiful,
        Fantastic
	}

    public QualityLevel slowQualityLevel = QualityLevel.Simple;

    // Use this for initialization
    void Awake() {
        Debug.Log(QualitySettings.GetQualityLevel());
        if (QualitySettings.GetQualityLevel() <= (int)slowQualityLevel) {
            Apply();
        }
    }

    void Apply() {
        var components = Camera.main.gameObject.GetComponents<Component>();
        Component aaAsPe = null;
        foreach (var component in components) {
            // Matches the full type name, so a type inside a namespace would not match this
            // string.
            if (component.GetType().ToString() == "AntialiasingAsPostEffect") {
                aaAsPe = component;
                break;
            }
        }
        // If no such component exists, nothing changes.
        if (aaAsPe != null) {
            Debug.Log("Disable antialias.");
            Destroy(aaAsPe);
        }
    }
}
