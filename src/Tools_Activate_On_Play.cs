/*
 * Turns on each target object in Awake; every entry must be non-null.
 */
using UnityEngine;

public class Tools_Activate_On_Play : MonoBehaviour {
	public GameObject[] targets;

	void Awake () {
		foreach (GameObject target in targets) {
			target.SetActive(true);
		}
	}
}
