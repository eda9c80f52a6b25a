using UnityEngine;
using System.Collections;

/// <summary>
/// At start, fades AudioListener.volume from 0 to 1 over fadeInDuration with eased timing.
/// </summary>
public class Tools_MasterVolume_FadeIn : MonoBehaviour {
    public float fadeInDuration = 4f;

    private float fromVolume;
    private float toVolume;
    private EPPZEasing easing;
	
	public void FadeIn () {
		fromVolume = 0f;
		toVolume = 1f;
        StartCoroutine(FadeCoroutine(fadeInDuration));
	}

    IEnumerator FadeCoroutine(float duration) {
		float startTime = Time.time;
        float endTime = startTime + duration;
        while (Time.time < endTime) {
            float remainingTime = endTime - Time.time;
            // Percent runs from 1 down to 0, e.g. 1 second into a 4-second fade gives 0.75 before
            // easing.
            float percent = remainingTime / duration;
			percent = easing.ValueForInput(percent);
            // The arguments are swapped because percent counts down, so the volume starts at
            // fromVolume.
            AudioListener.volume = Mathf.Lerp(toVolume, fromVolume, percent);
            yield return null;
        }
		StopCoroutine("FadeCoroutine");
    }

    // Use this for initialization
    void Start () {
        // The easing must exist before FadeIn starts the coroutine.
        easing = EPPZEasing.EasingForType(EPPZEasing.EasingType.Ease_In_Out_2);
        FadeIn();
	}
}
