/*
 * A toggle in a sequencer row. A click flips isOn, shows activeObject while on, and plays the
 * shared source tagged ButtonSound. Lines call it to play or stop its own audio, to show
 * onPlayObject for half a second, and, once solved, to remove its collider, which ends clicks.
 */
using UnityEngine;

public class SequencerButton : MonoBehaviour {

	private AudioSource buttonAudioSource;
	public GameObject activeObject;
	public GameObject onPlayObject;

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
	}
	
	private void Layout () {
		activeObject.SetActive(isOn);
	}
	
	public void SetSolved () {
		Destroy(collider);
	}
	
	public void StopSound () {
		// A button turned off while its sound plays is stopped too.
		if(this.audio.isPlaying == false) return;
		this.audio.Stop();
	}

	public void PlaySoundIfTurnedOn () {
		if(isOn == false) return;
		this.audio.Play();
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
