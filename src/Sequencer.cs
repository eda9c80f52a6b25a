/*
 * Steps forever through stepCount steps at BPM steps per minute, calling OnStep on the observer
 * found on each direct child. A child without an observer leaves a null entry, which is skipped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Sequencer : MonoBehaviour {
	
	private List<SequencerObserver> observers = new List<SequencerObserver>();
	private int step = 0;
	private int previousStep;
	private int currentStep;

	public	int					stepCount = 8;	
	public	float				BPM = 113;
	
	private void Start () {
		foreach(var child in this.transform){
			var actor = (child as Transform).gameObject.GetComponent(typeof(SequencerObserver)) as SequencerObserver;
			this.observers.Add(actor);
		}
		StartCoroutine("Tick");
	}
	
	private IEnumerator Tick () {
		while(true){
			currentStep = step % stepCount;
			
			foreach(var eachObserver in observers){
				if(eachObserver == null) continue;
				eachObserver.OnStep(previousStep, currentStep, stepCount);
			}
			
			previousStep = currentStep;
			step++;
			// At 113 BPM each step waits 60/113, about 0.53 s.
			yield return new WaitForSeconds(60 / BPM);
		}
	}

}
