using UnityEngine;
using System.Collections;

namespace Solmevex {
/// <summary>
/// Fades menu buttons in and out through their TweenAlpha; a button takes clicks only once shown.
/// </summary>
public static class UITools {
	public static IEnumerator ShowButton (GameObject button) {
		button.SetActive(true);
		var tween = button.GetComponent<TweenAlpha>();
		tween.PlayForward();
		while (tween.enabled) yield return null;
		button.collider.enabled = true;
	}

	public static IEnumerator HideButton (GameObject button) {
		button.collider.enabled = false;
		button.GetComponent<TweenAlpha>().PlayReverse();
		yield break;
	}
}
}
