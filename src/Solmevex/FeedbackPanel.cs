/*
 * Shows or hides the feedback panel by switching its GameObject's active state.
 */
using UnityEngine;

namespace Solmevex {
public class FeedbackPanel : MonoBehaviour {
	
	public void Show() {
		gameObject.SetActive(true);
	}
	
	public void Hide() {
		gameObject.SetActive(false);
	}
}
}
