/*
 * Base behaviour for an object whose state follows Internal_Trigger objects: it registers with its
 * triggers in Start, and SetAggregatedActivation folds their on states into activation.isActive.
 * After each isActive change, a Transitioning actor animates activation.completion toward 1 or 0
 * on the audio DSP clock. A CompletionDriven actor instead sets isActive from completion reaching
 * 1. Subclasses hook in through the virtual methods, chiefly LayoutForCompletion, and an
 * Internal_Trigger on the same object is told of start, activation, begin, completion and finish.
 */
using UnityEngine;
using EasingType = EPPZEasing.EasingType;

namespace Solmevex {
	public class Internal_Actor : MonoBehaviour {
		[System.Serializable]
		public class Activation {
			public enum ActorType {
				Transitioning,
				CompletionDriven,
			};
			public ActorType type;

			/// <summary>
			/// A Transitioning actor reports isActive; a CompletionDriven actor reports active only
			/// once completion reaches 1.
			/// </summary>
			public bool isActive_internal {
				get {
					return (type == ActorType.Transitioning) ? isActive : (completion >= 1.0f);
				}
			}
			public bool isActive;
			[Range(0.0f, 1.0f)] public float completion;
			public bool aggregateTriggerStates = true;
			public bool stopPlayerMovementDuringTransition;
			public bool resumeNavigation;
			public bool activationTurnsOnRigidbody;
			public enum AggregationType {
				And,
				Or,
			};
			public AggregationType aggregationType;
			public Internal_Trigger[] triggers;
		}
		public Activation activation;
		
		/// <summary>
		/// Last seen activation.isActive, which Update compares against so OnActivationChange runs
		/// once per change.
		/// </summary>
		bool _isActive;
		/// <summary>
		/// Completion last passed to LayoutForCompletion; it starts at 0.
		/// </summary>
		float _previousCompletion;
		[System.Serializable]
		public class Timing {
			[System.Serializable]
			public class Musical {
				public bool musicalTiming;
				public Music_Metronome.MusicSegment duration = Music_Metronome.MusicSegment.Beat;
				public int durationCount = 1;
				public Music_Metronome.MusicSegment alignStart = Music_Metronome.MusicSegment.Beat;
			}
			public float delay;
			public Musical musical;
			public float duration = 0.25f;
			public EasingType easingType = EasingType.Ease_In;
			/// <summary>
			/// Builds the easing from easingType on every read.
			/// </summary>
			[HideInInspector] public EPPZEasing easing {
				get {
					return (EPPZEasing.EasingForType(easingType));
				}
			}
		}
		public Timing timing;
		protected float animationStartTime;
		protected float animationEndTime;
		protected float animationCompletion;
		[HideInInspector] public float startingCompletion;
		[HideInInspector] public float targetCompletion;
		protected bool targetIsActivated;
		protected bool isAnimating;
		protected Music_Metronome musicMetronome;
		protected Internal_Actor_Observer observingTrigger;
		[HideInInspector] public Transform __transform;
		[HideInInspector] public Rigidbody __rigidbody;

		void Awake() {
			__transform = GetComponent<Transform>();
			__rigidbody = GetComponent<Rigidbody>();	
		}
		
		/// <summary>
		/// Draws a raised sphere pair and a line from this actor to each assigned trigger in that
		/// trigger's editor color, then lets subclasses add gizmos.
		/// </summary>
		void OnDrawGizmosSelected() {
			foreach (var trigger in activation.triggers) {
				if (trigger == null) {
					continue;
				}
				var verticalOffset = 2.0f;
				var sphereRadius = 1.0f;
				Gizmos.color = trigger.editorColor;
				Vector3 offset = new Vector3(0.0f, verticalOffset, 0.0f);
				Vector3 from = transform.position +  new Vector3(0.0f, transform.localScale.y / 2.0f, 0.0f) + offset;
				Vector3 to = trigger.transform.position + new Vector3(0.0f, trigger.transform.localScale.y / 2.0f, 0.0f) + offset;
				Gizmos.DrawSphere(from, sphereRadius);
				Gizmos.DrawSphere(to, sphereRadius);
				Gizmos.DrawLine(from, to);
			}
			OnSelect();
		}

		protected virtual void OnSelect() {
		}

		/// <summary>
		/// Triggers learn of this actor before OnStart runs, and the observing trigger is told
		/// last, after subclass setup.
		/// </summary>
		void Start() {
			foreach (var trigger in activation.triggers) {
				if (trigger == null) {
					continue;
				}
				trigger.AddActor(this);
			}
			var metronomeObject = GameObject.FindWithTag("Metronome");
			if (metronomeObject != null) {
				musicMetronome = metronomeObject.GetComponent<Music_Metronome>();
			}
			OnStart();
     		observingTrigger = GetComponent<Internal_Trigger>();
     		if (observingTrigger != null) {
     			observingTrigger.OnActorStart(this);
			}
		}
		
		protected virtual void OnStart() {
		}
		
		public virtual void OnTriggerChange(Internal_Trigger trigger) {
		}
		
		/// <summary>
		/// And starts true and Or starts false, and each is folded over the non-null triggers, so
		/// with none, And yields true and Or yields false. Or over one off and one on trigger gives
		/// true.
		/// </summary>
		public virtual void SetAggregatedActivation() {
			bool aggregatedActivation = (activation.aggregationType == Activation.AggregationType.And) ? true : false;
			foreach (var trigger in activation.triggers) {
				if (trigger == null) {
					continue;
				}
				if (activation.aggregationType == Activation.AggregationType.And) {
					aggregatedActivation &= trigger.triggering.isOn;
				}
				if (activation.aggregationType == Activation.AggregationType.Or) {
					aggregatedActivation |= trigger.triggering.isOn;
				}
			}
			activation.isActive = aggregatedActivation;
		}

		void Update() {
			if (_isActive != activation.isActive) {
				OnActivationChange();
				_isActive = activation.isActive;
			}
			if (activation.type == Activation.ActorType.Transitioning) {
				if (isAnimating) {
					bool isMet = (float)AudioSettings.dspTime >= animationStartTime;
					if (isMet) {
						// Fires once, on the first frame after the start time passes; completion
						// is -1 until then, as the audio clock can hold still for a few frames.
						if (animationCompletion < 0.0f) {
     						if (observingTrigger != null) {
         						observingTrigger.OnActorAnimationDidBegin(this);
     						}
							OnActorAnimationDidBegin();
						}
						// The elapsed fraction of the timed span is eased and then mapped between
						// the start and target completions. Reversing from completion 0.5 toward 0
						// with duration 0.25 gives an easing input of 0.5 after 0.125 s.
						float currentTime = (float)AudioSettings.dspTime - animationStartTime;
						float endTime = animationEndTime - animationStartTime;
						// A zero duration ends the transition on this frame.
						animationCompletion = (currentTime >= endTime) ? 1.0f : currentTime / endTime;
						float easing = timing.easing.ValueForInput(animationCompletion);
						activation.completion = Mathf.Lerp(startingCompletion, targetCompletion, easing);
						LayoutForCompletionIfNeeded(activation.completion);
						// Player movement is stopped on every frame of the transition, not just
						// once.
						if (activation.stopPlayerMovementDuringTransition) {
							Controls_CharacterMovement.shared.Stop();
						}
						if (animationCompletion >= 1.0f) {
							isAnimating = false;
							if (activation.resumeNavigation) {
								Controls_CharacterMovement.shared.ResumeNavigation();
							}
							// Snaps to the exact target so the easing output cannot leave the
							// completion short.
							activation.completion = targetCompletion;
							LayoutForCompletionIfNeeded(activation.completion);
     						if (observingTrigger != null) {
         						observingTrigger.OnActorAnimationDidFinish(this);
     						}
						}
					}
				}
			}
			else {
				// A completion-driven change starts from the last laid-out completion.
				startingCompletion = _previousCompletion;
				LayoutForCompletionIfNeeded(activation.completion);
				var isCompleted = (activation.completion >= 1.0f);
				if (activation.isActive != isCompleted) {
					// Updating _isActive as well keeps OnActivationChange from firing for this
					// change.
					activation.isActive = isCompleted;
					_isActive = activation.isActive;
				}
			}
			OnUpdate();
		}
		
		protected virtual void OnActorAnimationDidBegin() {
		}
		
		protected virtual void OnUpdate() {
		}
		
		protected virtual void OnActivationChange() {
     		if (observingTrigger != null) {
         		observingTrigger.OnActorActivationChange(this);
     		}
			// Becoming active makes the body non-kinematic and wakes it; becoming inactive makes
			// it kinematic again.
			if (activation.activationTurnsOnRigidbody && (GetComponent<Rigidbody>() != null)) {
				GetComponent<Rigidbody>().isKinematic = !activation.isActive;
				if (activation.isActive) {
					GetComponent<Rigidbody>().WakeUp();
				}
			}
			if (activation.type == Activation.ActorType.Transitioning) {

				// Musical timing starts on the next metronome segment of type alignStart and lasts
				// durationCount segments of duration. Otherwise the transition starts after delay
				// and lasts duration seconds.
				if (timing.musical.musicalTiming) {
					animationStartTime = (float)musicMetronome.NextMusicSegmentDspTime(timing.musical.alignStart);
					var musicDuration = (float)musicMetronome.durationForMusicSegment(timing.musical.duration, timing.musical.durationCount);
					animationEndTime = animationStartTime + musicDuration;
				}
				else {
					animationStartTime = (float)AudioSettings.dspTime + timing.delay;
					animationEndTime = (float)AudioSettings.dspTime + timing.delay + timing.duration;
				}
				targetCompletion = (activation.isActive == true) ? 1.0f : 0.0f;
				// Starting from the current completion lets a mid-transition reversal run back
				// from where it is, and the -1 arms the begin notification.
				startingCompletion = activation.completion;
				animationCompletion = -1.0f;
				isAnimating = true;
			}
		}
		
		private void LayoutForCompletionIfNeeded(float completion) {
			// An unchanged completion skips layout, so a completion equal to the stored one,
			// including 0 at start, calls no LayoutForCompletion.
			if (completion == _previousCompletion) {
				return;
			}
			LayoutForCompletion(completion);
			_previousCompletion = completion;
		}
		
		protected virtual void LayoutForCompletion(float completion) {
     		if (observingTrigger != null) {
         		observingTrigger.OnActorCompletionChange(this);
     		}
		}
	}
}
