/*
 * Opens the credits panel and starts revealing its back button; going back hides the panel,
 * rewinds the button's fade and disables its collider.
 */
using UnityEngine;

namespace Solmevex {
public class CreditsPanel : MonoBehaviour {
    public GameObject creditsBackButton;

	public void OnCreditsButtonPressed() {
        gameObject.SetActive(true);
        StartCoroutine(UITools.ShowButton(creditsBackButton));
    }

    public void OnCreditsBackButtonPressed() {
        gameObject.SetActive(false);
		creditsBackButton.GetComponent<TweenAlpha>().ResetToBeginning();
		creditsBackButton.collider.enabled = false;
	}
}
}
