/*
 * A row of sequencer buttons with a target pattern in hits. On each step while active, it shows
 * hitObject where the pattern hits and blinks that step's button. Once every button's state
 * matches the pattern, it activates solutionActor and removes the buttons' colliders.
 */
using UnityEngine;

namespace Solmevex
{
	public class DSPSequencerLine : Internal_Actor, DSPSequencerObserver {
	
		public 	bool[]					hits;
		public 	MeshRenderer			hitObject;
		public	Internal_Actor			solutionActor;
		[HideInInspector]
		public 	DSPSequencerButton[]	buttons;
		public bool isSolved {
			get {
				var solved = true;
				for (var i = 0; i < hits.Length; i++) {
					solved &= buttons[i].isOn == hits[i];
				}
				return solved;
			}
		}
		
		protected override void OnStart () {
			buttons = this.GetComponentsInChildren<DSPSequencerButton>();
		}
		
		public void OnStep (int previousStep, int currentStep, int stepCount) {
			if(activation.isActive == false) return;
			
			// Steps past the end of hits count as no hit.
			var hit = hits.Length > currentStep ? hits[currentStep] : false;
			hitObject.enabled = hit;

			if(hitObject.enabled)
				buttons[currentStep].Blink();
			if(isSolved) {
				solutionActor.activation.isActive = true;
				for (int i = 0; i < hits.Length; i++) {
					buttons[i].SetSolved();
				}
			}

		}
	}
}
