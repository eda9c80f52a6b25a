/*
 * Animates the main menu. On Start, the cassette, the logo, the first two buttons and then the
 * credits button appear one fadeTime apart. Show and Hide play the sprites' alpha tweens forward
 * or in reverse and reveal or hide all three buttons at once.
 */
using UnityEngine;
using System.Collections;

namespace Solmevex {
public class MainPanel : MonoBehaviour {
    public GameObject logoSprite;
	public GameObject casetteSprite;
	public GameObject musicPlayerButton;
	public GameObject levelSelectorButton;
	public GameObject creditsButton;
    public float fadeTime = 0.5f;
	
    void Start() {
		StartCoroutine(ShowAnimated());
    }
	
	IEnumerator ShowAnimated() {
		// dezactivez
		casetteSprite.SetActive(false);
        logoSprite.SetActive(false);
		musicPlayerButton.SetActive(false);
        levelSelectorButton.SetActive(false);
		creditsButton.SetActive(false);

		// activez
		casetteSprite.SetActive(true);
		// Example: with the default 0.5 s, the credits button starts 1.5 s after Start.
		yield return new WaitForSeconds (fadeTime);

		logoSprite.SetActive (true);
        yield return new WaitForSeconds(fadeTime);

        StartCoroutine(UITools.ShowButton(musicPlayerButton));
		StartCoroutine(UITools.ShowButton(levelSelectorButton));
        yield return new WaitForSeconds(fadeTime);

		StartCoroutine(UITools.ShowButton(creditsButton));
	}

	public void Show() {
		gameObject.SetActive(true);
		logoSprite.GetComponent<TweenAlpha>().PlayForward();
		casetteSprite.GetComponent<TweenAlpha>().PlayForward();
		StartCoroutine(UITools.ShowButton(musicPlayerButton));
        StartCoroutine(UITools.ShowButton(levelSelectorButton));
        StartCoroutine(UITools.ShowButton(creditsButton));
	}
	
	public void Hide() {
		logoSprite.GetComponent<TweenAlpha>().PlayReverse();
		casetteSprite.GetComponent<TweenAlpha>().PlayReverse();
        StartCoroutine(UITools.HideButton(musicPlayerButton));
        StartCoroutine(UITools.HideButton(levelSelectorButton));
        StartCoroutine(UITools.HideButton(creditsButton));
	}
}
}
