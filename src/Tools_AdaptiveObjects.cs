/*
 * Swaps objects for quality levels counted as slow: in Awake, at or below slowQualityLevel it
 * turns on one set of objects and turns off another.
 */
using UnityEngine;

public class Tools_AdaptiveObjects : MonoBehaviour {
	public enum QualityLevel {
		Fastest,
        Fast,
        Simple,
        Good,
        Beautiful,
        Fantastic
	}

    public GameObject[] enableOnSlowDevices;
    public GameObject[] disableOnSlowDevices;
    public QualityLevel slowQualityLevel = QualityLevel.Simple;
    // Use this for initialization
    void Awake() {
        // The enum order maps to indices 0 to 5, so the default Simple counts levels 0, 1 and 2 as
        // slow.
        if (QualitySettings.GetQualityLevel() <= (int)slowQualityLevel) {
            Apply();
        }
    }

    void Apply() {
        foreach (GameObject target in enableOnSlowDevices) { target.SetActive(true); }
        foreach (GameObject target in disableOnSlowDevices) { target.SetActive(false); }
    }
}
