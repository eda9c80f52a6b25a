/*
 * Base trigger that drives a list of registered actors: each turn-on, turn-off, toggle or
 * completion change updates every actor's activation and then calls its OnTriggerChange with this
 * trigger. Start takes the activation from an Actor on the same object, or creates a private one
 * marked active, and only then calls OnStart for subclasses. DoOnAction and DoOffAction map the
 * configured Triggering actions onto TurnOn, TurnOff, Toggle or a player stop. One-time triggers
 * lock after their first state change through hasOneTimeShot. As an actor observer, it can also
 * turn on or off when a watched actor's activation changes.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Solmevex {
	public class Internal_Trigger : MonoBehaviour, Internal_Actor_Observer {
		
		/// <summary>
		/// isOn is the trigger's current state; onAction and offAction choose what DoOnAction and
		/// DoOffAction run.
		/// </summary>
		[System.Serializable]
		public class Triggering {
			public bool isOn;
			public bool isOneTime;
			public Action onAction;
			public Action offAction = Action.TurnOff;
			public bool turnOffWhenInactive;
			public bool sendOnActionWhenActivated;
			public bool suspendNavigation;
			public bool actionsSkipStateChanges;
			
			/// <summary>
			/// Nothing still runs TurnOn or TurnOff, but with skipActorManipulation set, so isOn
			/// and the one-time lock update while the actors stay untouched.
			/// </summary>
			public enum Action {
				TurnOn,
				TurnOff,
				Toggle,
				PlayerStop,
				Nothing
			}
		}
		
		protected Actor actor;
		/// <summary>
		/// Either the Actor's own activation or a private one made in Start; the action methods
		/// read it, so they depend on Start having run.
		/// </summary>
		protected Internal_Actor.Activation activation;
		
		public Triggering triggering;
		[HideInInspector] public float completion;
		/// <summary>
		/// Filled only through AddActor, with no duplicate check, so an actor added twice is
		/// notified twice per action.
		/// </summary>
		private List<Internal_Actor> actors = new List<Internal_Actor>();
		public bool hasOneTimeShot;
		/// <summary>
		/// Set only for the duration of a Nothing action, so TurnOnActors and TurnOffActors stop
		/// after updating state.
		/// </summary>
		protected bool skipActorManipulation;

		[HideInInspector] public Transform __transform;
		[HideInInspector] public Rigidbody __rigidbody;

		protected double startingTime;
		/// <summary>
		/// Grace period in seconds after startingTime during which the visual subclass plays no on
		/// or off sounds.
		/// </summary>
		protected float timeUntilDontPlayAnySound = 1f;

		public virtual Color editorColor {
			get { return Color.white; }
		}
		
		void Awake () {
			__transform = GetComponent<Transform>();
			__rigidbody = GetComponent<Rigidbody>();
			startingTime = Time.realtimeSinceStartup;
		}
		
		void OnDrawGizmosSelected () {
			OnSelect();
		}
		
		protected virtual void OnSelect () {}
		
		void Start () {
			actor = GetComponent<Actor>();
			if (actor == null) {
				activation = new Internal_Actor.Activation();
				activation.isActive = true;
			} else {
				activation = actor.activation;
			}
			OnStart();
		}
		
		protected virtual void OnStart () {}
		
		// Add actors
		
		public void AddActor (Internal_Actor actor) {
			actors.Add(actor);
		}
		
		// Actions
		
		protected virtual void TurnOn () {
			TurnOnActors(actors);			
		}
		
		protected virtual void TurnOff () {
			TurnOffActors(actors);
		}
		
		public virtual void Toggle () {
			ToggleActors(actors);
		}
		
		protected virtual void SetCompletion (float completion_) {
			SetCompletionForActors(completion_, actors);
		}
		
		// Do it
		
		protected void TurnOnActors (List<Internal_Actor> actors_) {
			if (name == "Batman") {
				Debug.Log(name + ".TurnOnActors()");
			}
			// While this trigger's own activation is inactive, the call is ignored unless
			// turnOffWhenInactive is set.
			if (triggering.turnOffWhenInactive == false && activation.isActive_internal == false) return;
			// After a one-time trigger has fired, every later TurnOn, TurnOff and Toggle does
			// nothing.
			if (hasOneTimeShot) return;
			if (!triggering.actionsSkipStateChanges)
				triggering.isOn = true;
			// The lock is set before the skipActorManipulation check, so a Nothing action also
			// uses up a one-time trigger.
			if (triggering.isOneTime) hasOneTimeShot = true;
			if (skipActorManipulation) return;
			foreach (var actor in actors_) {
				// Turning on activates each actor's game object first; TurnOffActors never
				// deactivates game objects.
				actor.gameObject.SetActive(true);
				// Aggregating actors get their state from SetAggregatedActivation instead of
				// having isActive forced.
				if (actor.activation.aggregateTriggerStates) {
					actor.SetAggregatedActivation();
				} else {
					actor.activation.isActive = true;
				}
				actor.OnTriggerChange(this);
			}
		}
		
		protected void TurnOffActors (List<Internal_Actor> actors_) {
			if (name == "Batman") {
				Debug.Log(name + ".TurnOffActors()");
			}
			if (triggering.turnOffWhenInactive == false && activation.isActive_internal == false) return;
			if (hasOneTimeShot) return;
			if (!triggering.actionsSkipStateChanges)
				triggering.isOn = false;
			if (triggering.isOneTime) hasOneTimeShot = true;
			if (skipActorManipulation) return;
			foreach (var actor in actors_) {
				if (actor.activation.aggregateTriggerStates) {
					actor.SetAggregatedActivation();
				} else {
					actor.activation.isActive = false;
				}
				actor.OnTriggerChange(this);
			}
		}
		
		protected void ToggleActors (List<Internal_Actor> actors_) {
			// Only the exact types Trigger_Link and Trigger_Link_Group, not their subclasses, may
			// toggle while inactive, unless turnOffWhenInactive is set; Toggle also ignores
			// actionsSkipStateChanges and skipActorManipulation.
			bool allowsTurnOff = GetType() == typeof(Trigger_Link) || GetType() == typeof(Trigger_Link_Group) || triggering.turnOffWhenInactive;
			if (activation.isActive_internal == false && !allowsTurnOff) return;
			if (hasOneTimeShot) return;
			triggering.isOn = !triggering.isOn;
			if (triggering.isOneTime) hasOneTimeShot = true;
			foreach (var actor in actors_) {
				if (actor.activation.aggregateTriggerStates) {
					actor.SetAggregatedActivation();
				} else {
					// Each actor is flipped on its own, so two actors that start in opposite
					// states stay opposite.
					actor.activation.isActive = !actor.activation.isActive;
				}
				actor.OnTriggerChange(this);
			}
		}
		
		protected void SetCompletionForActors (float completion_, List<Internal_Actor> actors_) {
			// Completion is blocked only once a one-time trigger has fired; the trigger's own
			// activation is not checked.
			if (triggering.isOneTime && hasOneTimeShot) return;
			completion = completion_;
			foreach (var actor in actors_) {
				actor.activation.completion = completion;
				actor.OnTriggerChange(this);
			}
		}
		
		protected void DoOnAction () {
			// Navigation is suspended only while this trigger's own activation is active,
			// whichever action follows.
			if (activation.isActive_internal && triggering.suspendNavigation) Controls_CharacterMovement.shared.SuspendNavigation();
			if (name == "Batman") {
				Debug.Log(name + ".DoOnAction()");
			}
			// These checks are independent, but onAction holds one value, so exactly one of them
			// runs.
			if (triggering.onAction == Triggering.Action.TurnOn) TurnOn();
			if (triggering.onAction == Triggering.Action.TurnOff) TurnOff();
			if (triggering.onAction == Triggering.Action.Toggle) Toggle();
			if (triggering.onAction == Triggering.Action.PlayerStop) Controls_CharacterMovement.shared.Stop();
			if (triggering.onAction == Triggering.Action.Nothing) {
				skipActorManipulation = true;
				TurnOn();
				skipActorManipulation = false;
			}
		}
		
		protected void DoOffAction () {
			if (name == "Batman") {
				Debug.Log(name + ".DoOffAction()");
			}
			if (triggering.offAction == Triggering.Action.TurnOn) TurnOn();
			if (triggering.offAction == Triggering.Action.TurnOff) TurnOff();
			if (triggering.offAction == Triggering.Action.Toggle) Toggle();
			if (triggering.offAction == Triggering.Action.PlayerStop) Controls_CharacterMovement.shared.Stop();
			if (triggering.offAction == Triggering.Action.Nothing) {
				skipActorManipulation = true;
				TurnOff();
				skipActorManipulation = false;
			}
		}

		// Observation!
		public virtual void OnActorStart(Internal_Actor actor) {}
		
		/// <summary>
		/// A watched actor becoming active turns this trigger on only with
		/// sendOnActionWhenActivated; becoming inactive turns it off only with turnOffWhenInactive.
		/// </summary>
		public virtual void OnActorActivationChange(Internal_Actor actor) {
			if (actor.activation.isActive == true && triggering.sendOnActionWhenActivated) TurnOn();
			if (actor.activation.isActive == false && triggering.turnOffWhenInactive) TurnOff();
		}
		
		public virtual void OnActorCompletionChange(Internal_Actor actor) {}
		
		public virtual void OnActorAnimationDidBegin(Internal_Actor actor) {}
		
		public virtual void OnActorAnimationDidFinish(Internal_Actor actor) {}
	}
}
