/*
 * While active, shows the child indicator for the current Sequencer step and hides the one for the
 * previous step. Child order defines step order.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Solmevex
{
	public class SequencerIndicator : Actor, SequencerObserver {

		private List<GameObject> indicators = new List<GameObject>();
		
		protected override void OnStart () {
			foreach(var indicator in transform){
				indicators.Add((indicator as Transform).gameObject);
			}
		}
		
		public void OnStep (int previousStep, int currentStep, int stepCount) {
			if(activation.isActive == false) return;
			indicators[previousStep].SetActive(false);
			indicators[currentStep].SetActive(true);
		}
		
	}
}
