/*
 * Turns actor change events into trigger actions. In Activation mode it fires the on action when
 * the actor reaches completion 1 and the off action at 0. This happens on actor start, on
 * animation finish, and on completion changes of completion-driven actors. In Completion mode it
 * only passes a completion-driven actor's completion to SetCompletion.
 */
using UnityEngine;
using System;

namespace Solmevex {
public class Trigger_Link : Internal_Trigger, Internal_Actor_Observer {

	[Serializable]
	public class Link {
		public enum LinkModes { Activation, Completion }
		public LinkModes mode;
	}
	public Link link;
	
	public override Color editorColor {
		get {
			return Color.white;
		}
	}
	
	public override void OnActorStart (Internal_Actor actor) {
		SendActionForActor (actor);
	}
	
	public override void OnActorActivationChange (Internal_Actor actor) {
	}
	
	public override void OnActorCompletionChange(Internal_Actor actor) {
		if (link.mode == Link.LinkModes.Activation && actor.activation.type == Internal_Actor.Activation.ActorType.CompletionDriven) {
			SendActionForActor(actor);
		}
		
		// This runs on every completion change, so intermediate values are passed on as well as 0
		// and 1.
		if (link.mode == Link.LinkModes.Completion && actor.activation.type == Internal_Actor.Activation.ActorType.CompletionDriven) {
			SetCompletion(actor.activation.completion);
		}
	}
	
	public override void OnActorAnimationDidFinish (Internal_Actor actor) {
		SendActionForActor (actor);
	}
	
	void SendActionForActor(Internal_Actor actor) {
		// No action while the actor is still at the completion its change started from, so the
		// initial state never fires on or off.
		if (actor.activation.completion == actor.startingCompletion) {
			return;
		}
		
		if (link.mode == Link.LinkModes.Activation) {
			
			if (actor.activation.completion == 1) {
				DoOnAction();
			}
			
			if (actor.activation.completion == 0) {
				DoOffAction();
			}
		}
	}
}
}
