/*
 * Turns on every non-null object in targets when this component wakes.
 */
using UnityEngine;

public class Activate_On_Play : MonoBehaviour {
	public GameObject[] targets;

	void Awake () {
		foreach (GameObject target in targets) {
			if (target != null) target.SetActive(true);
		}
	}
}
