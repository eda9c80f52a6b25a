using UnityEngine;

namespace Solmevex {
/// <summary>
/// A God_Rotate_2 knob with snapStatesCount positions that reports the one it last snapped to as
/// currentSnapState: signed snap steps from its starting angle, 0 there.
/// </summary>
public class God_Knob : God_Rotate_2 {
	[System.Serializable]
	public class KnobSnap : Snap {
		public int snapStatesCount = 5;
		[HideInInspector] public int currentSnapState;
	}
	public new KnobSnap snap = new KnobSnap();

	protected override void OnStart () {
		base.snap = snap;
		base.OnStart();
	}

	protected override void OnSnap (float snappedAngle) {
		snap.currentSnapState = Mathf.RoundToInt(snappedAngle / snap.angle);
	}
}
}
