// Stand-in for NGUI's UITweener: while enabled, after `delay`, moves its factor 0 to 1 (forward) or 1 to 0
// (reverse) over `duration` seconds of Time.deltaTime, applies it each frame and disables itself at the end.
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
	public float delay;
	public float duration = 1f;
	float factor;
	float direction = 1f;
	bool started;
	float startTime;

	// An enabled tween plays forward on its own, as in NGUI.
	void Update () {
		if (!started) {
			started = true;
			startTime = Time.time + delay;
		}
		if (Time.time < startTime) return;
		factor = Mathf.Clamp01(factor + (duration > 0f ? direction * Time.deltaTime / duration : direction));
		OnUpdate(factor);
		if (direction > 0f ? factor >= 1f : factor <= 0f) enabled = false;
	}

	// Back to the start of the current direction (the delay counts again) and applies it.
	public void ResetToBeginning () {
		started = false;
		factor = direction < 0f ? 1f : 0f;
		OnUpdate(factor);
	}

	public void PlayForward () {
		Play(1f);
	}

	public void PlayReverse () {
		Play(-1f);
	}

	void Play (float dir) {
		direction = dir;
		enabled = true;
	}

	protected abstract void OnUpdate (float factor);
}
