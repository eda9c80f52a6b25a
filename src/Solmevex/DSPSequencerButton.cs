/*
 * A sequencer button whose clip plays at its step's time on the audio DSP clock. A click toggles
 * it and plays the shared ButtonSound source. It then either schedules the clip for this loop or
 * stops it.
 */
using UnityEngine;

namespace Solmevex
{
	public class DSPSequencerButton : MonoBehaviour {
	
		public GameObject activeObject;
		public GameObject onPlayObject;
		public int step;

		private AudioSource buttonAudioSource;
		private double scheduledTime;
		private bool	_isOn;
		public bool isOn {
			get {
				return _isOn;
			}
			set {
				_isOn = value;
				Layout();
			}
		}
	
		private void Start () {
			Layout();
			var buttonSoundGameObject = GameObject.FindGameObjectWithTag("ButtonSound");
			buttonAudioSource = buttonSoundGameObject.audio;
		}
		
		private void OnMouseDown () {
			isOn = !isOn;
			buttonAudioSource.Play();
			if(isOn)
				TurnOn();
			else 
				TurnOff();
		}

		public void PlayScheduledInNextSequence(){
			// Targets this step's time in the current loop, shifted one loop duration later.
			scheduledTime = DSPSequencer.shared.CurrentSequenceStepDSPTime(step) + DSPSequencer.metronome.loopDuration;
			if(audio.isPlaying){
				// While the clip is still playing, scheduling waits for the clip's remaining
				// length plus 0.1 s. PlayAudioScheduled then uses the stored scheduledTime.
				Invoke("PlayAudioScheduled", this.audio.clip.length - this.audio.time + 0.1f);
			}else{
				audio.PlayScheduled(this.scheduledTime);
			}
		}

		private void PlayAudioScheduled(){
			audio.PlayScheduled(scheduledTime);
		}

		private void TurnOn(){
			scheduledTime = DSPSequencer.shared.CurrentSequenceStepDSPTime(step);
			var scheduleIsInFuture = scheduledTime > AudioSettings.dspTime;
			// A step that has already passed in this loop is left to the next-loop rescheduling.
			if(scheduleIsInFuture){
				audio.PlayScheduled(scheduledTime);
			}
		}
		
		private void TurnOff(){
			// Cancels a pending delayed schedule, so a button turned off stays silent.
			CancelInvoke("PlayAudioScheduled");
			audio.Stop();
		}
		
		private void Layout () {
			activeObject.SetActive(isOn);
		}
		
		public void SetSolved () {
			Destroy(collider);
		}
		
		public void Blink () {
			if(isOn == false) return;
			onPlayObject.SetActive(true);
			Invoke("TurnOffBlink", 0.5f);
		}
		
		private void TurnOffBlink () {
			onPlayObject.SetActive(false);
		}
		
	}
}
