/*
 * Trigger whose look follows its state: after each turn-on, turn-off, toggle or change in a
 * watched actor's activation, Layout hides all four state groups and shows one. The dead group
 * wins once a one-time trigger has fired. Otherwise the pressed group shows and the visual object
 * is shifted while on, and the active or inactive group shows while off. On and off sounds play
 * only after a short grace period from startup. OnStart records the visual's resting position,
 * which every later placement is offset from.
 */
using UnityEngine;

namespace Solmevex {
	public class Internal_Trigger_Visual : Trigger {
		
		[System.Serializable]
		public class Visuals {
			public GameObject visualObject;
			/// <summary>
			/// By default the visual drops half a unit while on.
			/// </summary>
			public Vector3 onPositionOffset = new Vector3(0, -0.5f, 0);
		}
		
		[System.Serializable]
		public class StateObjects {
			public GameObject[] inactiveObjects;
			public GameObject[] activeObjects;
			public GameObject[] pressedObjects;
			public GameObject[] deadObjects;
			
			private bool _inactiveVisible;
			/// <summary>
			/// Each setter pushes the new flag to every non-null object in its array.
			/// </summary>
			public bool inactiveVisible {
				get { return _inactiveVisible; }
				set {
					_inactiveVisible = value;
					foreach (var o in inactiveObjects) {
						if (o != null) o.SetActive(_inactiveVisible);
					}
				}
			}
			
			private bool _activeVisible;
			public bool activeVisible {
				get { return _activeVisible; }
				set {
					_activeVisible = value;
					foreach (var o in activeObjects) {
						if (o != null) o.SetActive(_activeVisible);
					}
				}
			}
			
			private bool _pressedVisible;
			public bool pressedVisible {
				get { return _pressedVisible; }
				set {
					_pressedVisible = value;
					foreach (var o in pressedObjects) {
						if (o != null) o.SetActive(_pressedVisible);
					}
				}
			}
			
			private bool _deadVisible;
			public bool deadVisible {
				get { return _deadVisible; }
				set {
					_deadVisible = value;
					foreach (var o in deadObjects) {
						if (o != null) o.SetActive(_deadVisible);
					}
				}
			}
		}
		
		[System.Serializable]
		public class Audio {
			public AudioSource onAudioSource;
			public AudioSource offAudioSource;
		}
		
		public Visuals visuals;
		public StateObjects stateObjects;
		public Audio audio;
		
		protected Vector3 originalPosition;
		protected Material originalMaterial;
		
		/// <summary>
		/// Filling the default here lets the editor use this object as the visual before play
		/// starts.
		/// </summary>
		protected override void OnSelect () {
			if (visuals.visualObject == null) visuals.visualObject = gameObject;
		}
		
		protected override void OnStart () {
			base.OnStart();
			if (visuals.visualObject == null) visuals.visualObject = gameObject;
			// Captured once, so any move of the visual made outside Layout is overwritten on the
			// next Layout.
			originalPosition = visuals.visualObject.transform.localPosition;
			// A trigger saved as on pushes that state to its actors at start, and Layout(false)
			// then redraws it without sound.
			if (triggering.isOn) {
				TurnOn();
			}
			Layout(false);
		}
		
		protected override void TurnOn () {
			// An inactive trigger cannot be turned on or toggled here, but TurnOff has no such
			// check.
			if (this.activation.isActive == false) return;
			base.TurnOn();
			Layout();
		}
		
		protected override void TurnOff () {
			base.TurnOff();
			Layout();
		}
		
		public override void Toggle () {
			if (this.activation.isActive == false) return;
			base.Toggle();
			Layout();
		}
		
		public override void OnActorActivationChange (Internal_Actor actor) {
			base.OnActorActivationChange(actor);
			Layout();
		}
		
		protected virtual void Layout () {
			Layout(true);
		}
		
		protected virtual void Layout (bool sound) {
			stateObjects.inactiveVisible = false;
			stateObjects.activeVisible = false;
			stateObjects.pressedVisible = false;
			stateObjects.deadVisible = false;
			// The dead state leaves the visual where it was last placed.
			if (hasOneTimeShot) {
				stateObjects.deadVisible = true;
				return;
			}
			if (triggering.isOn) {
				// Sound waits for the grace period, e.g. with startingTime 2.0 and a grace of 1
				// second, sounds play from 3.0 onward.
				if (audio.onAudioSource && sound && Time.realtimeSinceStartup > startingTime + timeUntilDontPlayAnySound) {
					audio.onAudioSource.Play();
				}
				Vector3 activationTranslation = actor ? actor.visuals.activationTranslation : Vector3.zero;
				// Example: original (0,1,0), no actor translation and the default offset give
				// (0,0.5,0).
				visuals.visualObject.transform.localPosition = originalPosition + activationTranslation + visuals.onPositionOffset;
				stateObjects.pressedVisible = true;
			} else {
				if (audio.offAudioSource && sound && Time.realtimeSinceStartup > startingTime + timeUntilDontPlayAnySound) {
					audio.offAudioSource.Play();
				}
				Vector3 activationTranslation = actor ? actor.visuals.activationTranslation : Vector3.zero;
				// An off and inactive trigger drops the actor's translation and returns to its
				// original position.
				if (this.activation.isActive == false) activationTranslation = Vector3.zero;
				visuals.visualObject.transform.localPosition = originalPosition + activationTranslation;
				// The group is chosen by isActive_internal, while the position above uses
				// isActive.
				if (this.activation.isActive_internal) {
					stateObjects.activeVisible = true;
				} else {
					stateObjects.inactiveVisible = true;
				}
			}
		}
	}
}
