/*
 * In Awake, either deactivates each target or only disables its renderer, leaving the object
 * active.
 */
using UnityEngine;

public class Tools_Hide_On_Play : MonoBehaviour {
	public GameObject[] targets;
	public bool disableGameObjects = false;

	void Awake () {
		foreach (var target in targets) {
			if (disableGameObjects) {
				target.SetActive(false);
			} else {
				if (target.renderer != null) {
					target.renderer.enabled = false;
				}
			}
		}
	}
}
