// Stand-in for NGUI's UIScrollView: moves its content (its transform) against its panel's clip offset.
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour {
	// Moves the local position by `relative` and the clip offset the other way, so the clip stays put.
	public void MoveRelative (Vector3 relative) {
		transform.localPosition += relative;
		UIPanel panel = GetComponent<UIPanel>();
		panel.clipOffset -= new Vector2(relative.x, relative.y);
	}

	// Back to the start: where the panel's clip offset is zero.
	public void ResetPosition () {
		Vector2 offset = GetComponent<UIPanel>().clipOffset;
		MoveRelative(new Vector3(offset.x, offset.y, 0f));
	}
}
