/*
 * Turns trigger collisions into on and off actions, filtered by a layer mask and an optional tag.
 * Matching colliders are kept in a list, so the off action runs only when the last one leaves.
 * When an actor's animation finishes while the trigger is active, each collider still inside fires
 * the enter action again. Subclasses override OnMaskedTriggerEnter and OnMaskedTriggerExit to
 * change what entering and leaving do.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace Solmevex {
public class Trigger : Internal_Trigger {

	[Serializable]
	public class CollisionMasking {
		public LayerMask layerMask;
		public string tag;
	}
	public CollisionMasking collisionMasking;

	protected bool debugMode = false;
	protected bool useCollisions = true;
	protected List<Collider> colliders = new List<Collider>();

	public override Color editorColor {
		get {
			return new Color(1, 230f / 255f, 50f / 255f, 1);
		}
	}
	
	protected override void OnStart () {
		base.OnStart ();
		DisableRenderer();
	}

	void DisableRenderer() {
		if (renderer) {
			// The renderer shows only in debug mode, and debugMode is false unless a subclass sets
			// it.
			renderer.enabled = debugMode ? true : false;
		}
	}

	void OnTriggerEnter(Collider collider) {
		if (!useCollisions) return;
		if (hasOneTimeShot) return;
		if (!colliderIsInLayerMask(collider)) return;
		if (!colliderIsInTagMask(collider)) return;
		colliders.Add(collider);
		OnMaskedTriggerEnter(collider);
	}

	void OnTriggerExit(Collider collider) {
		if (!useCollisions) return;
		if (hasOneTimeShot) return;
		if (!colliderIsInLayerMask(collider)) return;
		if (!colliderIsInTagMask(collider)) return;
		colliders.Remove(collider);
		OnMaskedTriggerExit(collider);
	}

	public override void OnActorAnimationDidFinish (Internal_Actor actor) {
		// if still colliding && trigger is on then trigger OnMaskedTriggerEnter (again)
		if (activation.isActive) {
			if (colliders.Count > 0) {
				foreach (Collider collider in colliders) {
					OnMaskedTriggerEnter(collider);
				}
			}
		}
	}

	// virtual
	
	protected virtual void OnMaskedTriggerEnter(Collider collider) {
		if (triggering.actionsSkipStateChanges) {
			triggering.isOn = true;
		}
		DoOnAction();
	}
	
	protected virtual void OnMaskedTriggerExit(Collider collider) {
		if (colliders.Count > 0) return;
		if (triggering.actionsSkipStateChanges) {
			triggering.isOn = false;
		}
		DoOffAction();
	}

	bool colliderIsInLayerMask(Collider collider) {
		// Example: a collider on layer 8 passes only if bit 256 of the mask value is set.
		return (collisionMasking.layerMask.value & 1 << collider.gameObject.layer) != 0;
	}

	bool colliderIsInTagMask(Collider collider) {
		// A null or empty tag accepts every tag.
		if (collisionMasking.tag == null) return true;
		if (collisionMasking.tag == string.Empty) return true;
		return collider.gameObject.tag == collisionMasking.tag;
	}
}
}
