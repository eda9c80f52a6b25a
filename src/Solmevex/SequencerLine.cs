/*
 * Timed by Sequencer. Each step plays the current button's sound if that button is on, and shows
 * and blinks hits from the pattern. When the button states match hits, it activates solutionActor
 * and removes the buttons' colliders.
 */
using UnityEngine;

namespace Solmevex
{
	public class SequencerLine : Internal_Actor, SequencerObserver {
	
		public 	bool[]			hits;
		public 	MeshRenderer	hitObject;
		public	Internal_Actor	solutionActor;
	
		private SequencerButton[] buttons;
		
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
			buttons = this.GetComponentsInChildren<SequencerButton>();
		}
		
		public void OnStep (int previousStep, int currentStep, int stepCount) {
			if(activation.isActive == false) return;
			
			buttons[currentStep].PlaySoundIfTurnedOn();
			
			var hit = hits.Length > currentStep ? hits[currentStep] : false;
			var release = !hit;
			hitObject.enabled = hit;
			if(hitObject.enabled)
				buttons[currentStep].Blink();
			// Example: on a step with no hit whose button is on, the previous step's button sound
			// is stopped.
			if(release && buttons[currentStep].isOn)
				buttons[previousStep].StopSound();
			if(isSolved) {
				solutionActor.activation.isActive = true;
				for (int i = 0; i < hits.Length; i++) {
					buttons[i].SetSolved();
				}
			}

		}
	}
}
