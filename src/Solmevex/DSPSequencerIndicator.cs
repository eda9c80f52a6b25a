/*
 * Lights the child indicator for the current sequencer step, switches off the one before, and
 * shows the step number in a debug text mesh. Its animation start starts the metronome instead of
 * playing sounds. Nothing updates until the metronome runs.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Solmevex
{
	public class DSPSequencerIndicator : Actor {

		[System.Serializable]
		public class DebugMeshes {
			public TextMesh stepTextMesh;
		}
		public DebugMeshes debug;
		
		private List<GameObject> indicators = new List<GameObject>();
		
		protected override void OnStart () {
			base.OnStart();
			
			foreach(Transform indicator in transform){
				indicators.Add(indicator.gameObject);
			}
		}
		
		protected override void OnActorAnimationDidBegin () {
			DSPSequencer.metronome.StartMetronomeIfNeeded();
		}
		
		protected override void OnUpdate () {
			if(DSPSequencer.metronome.isStarted == false) return;
			var currentStep = DSPSequencer.shared.step;
			var previousStep = currentStep - 1;
			// Step 0 wraps to the last child. Each step index needs a matching child.
			if(previousStep < 0){
				previousStep = indicators.Count - 1;
			}
			indicators[previousStep].SetActive(false);
			indicators[currentStep].SetActive(true);
			debug.stepTextMesh.text = currentStep.ToString();
		}
		
	}
}
