// Stand-in for NGUI's TweenAlpha: tweens `value` from `from` to `to`, and sets it as the alpha of this
// object's renderer material colour when it has a renderer (NGUI would set the widget's alpha).
using UnityEngine;

public class TweenAlpha : UITweener {
	public float from = 1f;
	public float to = 1f;
	public float value = 1f;

	protected override void OnUpdate (float factor) {
		value = Mathf.Lerp(from, to, factor);
		if (renderer != null) {
			Color color = renderer.material.color;
			color.a = value;
			renderer.material.color = color;
		}
	}
}
