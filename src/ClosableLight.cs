/*
 * Deactivates the listed objects while the mouse is held down on this object, and reactivates them
 * on release.
 */
using UnityEngine;

public class ClosableLight : MonoBehaviour {

		public GameObject[] ObjectsToShutDown;

		void OnMouseDown () {
		foreach (GameObject go in ObjectsToShutDown)
			go.SetActive(false);
		}

		void OnMouseUp () {
		foreach (GameObject go in ObjectsToShutDown)
			go.SetActive(true);
	}
}
