/*
 * A visual trigger that flips between its on and off actions on each entry and ignores exits.
 */
using UnityEngine;

namespace Solmevex {
public class Trigger_Toggle : Internal_Trigger_Visual {

	public override Color editorColor {
		get {
			return new Color(248f/255f, 183f/255f, 77f/255f, 1);
		}
	}
	
	protected override void OnMaskedTriggerEnter(Collider collider) {
		if (triggering.isOn) {
			DoOffAction();
		} else {
			DoOnAction();
		}
	}
	protected override void OnMaskedTriggerExit(Collider collider) {
	}
}
}
