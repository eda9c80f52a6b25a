// Stand-in for NGUI's UIPanel: its clip region (centre x, y, size z, w) and clip offset.
using UnityEngine;

public class UIPanel : MonoBehaviour {
	public Vector4 baseClipRegion;
	public Vector2 clipOffset;
}
