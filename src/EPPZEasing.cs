using UnityEngine;

/// <summary>
/// An easing curve that maps 0..1 onto 0..1; Linear is what an unset EasingType gives.
/// </summary>
public class EPPZEasing {
	public enum EasingType { Linear, Ease_In, Ease_In_Out_2 }

	EasingType type;

	public static EPPZEasing EasingForType (EasingType type) {
		var easing = new EPPZEasing();
		easing.type = type;
		return easing;
	}

	public float ValueForInput (float t) {
		t = Mathf.Clamp01(t);
		if (type == EasingType.Ease_In) return t * t;
		if (type == EasingType.Ease_In_Out_2) return (t < 0.5f) ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
		return t;
	}
}
