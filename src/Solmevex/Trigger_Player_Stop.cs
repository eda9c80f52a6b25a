/*
 * Stops the shared character movement before the base enter handling whenever a matching collider
 * enters.
 */
using UnityEngine;

namespace Solmevex {
public class Trigger_Player_Stop : Trigger {
	
	protected override void OnSelect () {
		collisionMasking.layerMask = LayerMask.NameToLayer("Everything");
		collisionMasking.tag = "PlayerFoot";
	}
	
	protected override void OnMaskedTriggerEnter (Collider collider) {
		Controls_CharacterMovement.shared.Stop ();
		base.OnMaskedTriggerEnter (collider);
	}
}
}
