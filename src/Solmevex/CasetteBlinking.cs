/*
 * Replays every eye rotation tween on each press down, giving each a slightly random duration and
 * delay so blinks vary.
 */
using UnityEngine;

namespace Solmevex {
public class CasetteBlinking : MonoBehaviour {
	public TweenRotation[] eyes;
	
	void OnPress(bool isDown) {
		if (isDown) {
			Blink();
		}
	}

	void Blink() {
		foreach (TweenRotation tween in eyes) {
			tween.duration = Random.Range(0.2f, 0.21f);
			tween.delay = Random.Range(0.15f, 0.16f);
			tween.ResetToBeginning();
			tween.PlayForward();
		}
	}
}
}
