using UnityEngine;
using System.Collections;

namespace Solmevex {
/// <summary>
/// The level's music on this object's AudioSource; FadeOut silences it before the next level loads.
/// </summary>
public class Music_Music : MonoBehaviour {
	public static Music_Music instance;
	public float fadeOutDuration = 1f;

	void Awake () {
		instance = this;
	}

	public void FadeOut () {
		StartCoroutine(FadeOutCoroutine());
	}

	IEnumerator FadeOutCoroutine () {
		float startVolume = audio.volume;
		for (float time = 0f; time < fadeOutDuration; time += Time.deltaTime) {
			audio.volume = Mathf.Lerp(startVolume, 0f, time / fadeOutDuration);
			yield return null;
		}
		audio.volume = 0f;
	}
}
}
