/*
 * Turns a metronome's beat count into sequencer steps of two beats each and, once per frame,
 * notifies child observers when the step changes. It collects the buttons under each child line.
 * One beat after step 7 begins, it tells each turned-on button to schedule its clip for the next
 * loop. Other components reach it through the static shared and metronome members, which Awake and
 * Start set.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Solmevex
{
	public class DSPSequencer : MonoBehaviour {
	
		public static DSPSequencer	shared	{ get; set; }

		private List<DSPSequencerObserver> observers = new List<DSPSequencerObserver>();
		private List<DSPSequencerButton> buttons = new List<DSPSequencerButton>();
		public  static Music_Metronome		metronome;
		public  Music_Metronome				sequencerMetronome;
		private int							sequenceBeatCount;
		private int							stepCount;
		private int							currentStep;
		/// <summary>
		/// Starting at -1 makes the first Update report its step as a change.
		/// </summary>
		private int							previousStep = -1;

		public 		int				sequencerBeat {
			get {
				var total = metronome.CurrentBeat();
				// Example: 4 beats per cycle and 4 loop cycles make 16 beats and 8 steps. Beat 37
				// reduces to 5, giving sequencerBeat 6 and step 2.
				var reducedBeat = total % sequenceBeatCount;
				return 1+ reducedBeat;
			}
		}

		public 		int				step {
			get {
				return (sequencerBeat-1) / 2;
			}
		}

		public double CurrentSequenceStepDSPTime(int step){
			var sequenceBeat = step * 2;
			var total = metronome.CurrentBeat();
			var completedLoops = total / sequenceBeatCount;
			// For step 3 at beat 37: 2 completed loops, loop start at beat 32, target beat 38. The
			// result is the started DSP time plus 38 beat durations.
			var subStepped = completedLoops * sequenceBeatCount;
			var next = subStepped + sequenceBeat;
			return metronome.startedDspTime + (next * metronome.beatDuration);
		}

		private void Awake(){
			DSPSequencer.shared = this;
		}

		private void Start(){
			metronome = sequencerMetronome;
			sequenceBeatCount = metronome.beatCycle * metronome.loopCycle;
			stepCount = sequenceBeatCount / 2;
			foreach(var child in this.transform){
				var actor = (child as Transform).gameObject.GetComponent(typeof(DSPSequencerObserver)) as DSPSequencerObserver;
				this.observers.Add(actor);
				if(actor != null){
					var line = actor as DSPSequencerLine;
					this.buttons.AddRange(line.GetComponentsInChildren<DSPSequencerButton>());
				}
			}
		}

		private void Update(){
			currentStep = step;

			if(currentStep != previousStep){
				foreach(var observer in observers){
					if(observer == null) continue;
					observer.OnStep(previousStep, currentStep, stepCount);
				}

				if(step == 7)
					Invoke("RescheduleTurnedOnClips", (float)metronome.beatDuration);

				previousStep = currentStep;
			}
		}

		private void RescheduleTurnedOnClips(){
			foreach(var button in buttons){
				if(button.isOn)
					button.PlayScheduledInNextSequence();
			}
		}
		
	}
}
