/*
 * A link trigger whose TurnOn, TurnOff, Toggle and SetCompletion act on every Internal_Actor found
 * under groupTag at start.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Solmevex {
public class Trigger_Link_Group : Trigger_Link {
	public string groupTag;
	List<Internal_Actor> groupActors = new List<Internal_Actor> ();

	protected override void OnStart () {
		base.OnStart ();
		// The group is collected once at start. Objects tagged later, or lacking an
		// Internal_Actor, are never included.
		GameObject[] actors = GameObject.FindGameObjectsWithTag(groupTag);
		foreach (GameObject actor in actors) {
			Internal_Actor activatableActor = actor.GetComponent<Internal_Actor> ();
			if (activatableActor != null) {
				groupActors.Add(activatableActor);
			}
		}
	}

	protected override void TurnOn () {
		TurnOnActors (groupActors);
	}

	protected override void TurnOff () {
		TurnOffActors (groupActors);
	}

	public override void Toggle () {
		ToggleActors (groupActors);
	}

	protected override void SetCompletion(float completion_) {
		SetCompletionForActors (completion_, groupActors);
	}
}
}
