/*
 * While active, the amplifier turns toward the shared character's cassette transform whenever a
 * look-at trigger is on. It sizes its beam toward that transform by the output actor's completion
 * and floats above its start position. Activation makes the rigidbody kinematic. Pressing the
 * active amplifier dips it, and releasing it activates the output actor. Rotation and position
 * ease by fixed per-frame fractions in OnUpdate.
 */
using UnityEngine;

namespace Solmevex
{
	public class Actor_Amplifier : Internal_Actor {

		[System.Serializable]
		public class Amplifier {
			public Internal_Trigger[]	lookAtTriggers;
			public GameObject			beam;
			public Internal_Actor		outputActor;
			public float				lookAtFilter		= 0.1f;
			public float 				levitatingFilter	= 0.1f;
			public float				levitatingHeight	= 10f;
		}
		public Amplifier	amplifier;
	
	
		/// <summary>
		/// World position captured in OnStart, which the levitation target is built from.
		/// </summary>
		private Vector3		originalPosition;
		private Vector3		touchPositionOffset	= Vector3.zero;
		private Vector3		levitatingPosition;
		private float		beamMultiplier;
		private Quaternion 	targetRotation;
		
		protected override void OnActivationChange () {
			base.OnActivationChange();
			rigidbody.isKinematic = activation.isActive;
			CalculateLevitatingPosition();
		}
		
		public override void OnTriggerChange (Internal_Trigger trigger) {
			base.OnTriggerChange(trigger);
		}
		
		private void CalcualteTargetRotation () {
			var targetTransform = Controls_CharacterMovement.shared.__casetteTransform;
			var from = targetTransform.position;
			var to = from - __transform.position;
			var up = Vector3.up;
			targetRotation = Quaternion.LookRotation(to, up);
			var rayOffset = 9.5f;
			var amplifierHeadToOriginDistance = 9f;
			// Example: at 40 units away, 40 - 9.5 - 9 = 21.5, and a multiplier of 0.5 then makes
			// the beam's Y scale 10.75.
			var baseRayDistance = Vector3.Distance(from, __transform.position) - rayOffset - amplifierHeadToOriginDistance;
			baseRayDistance *= beamMultiplier;
			amplifier.beam.transform.localScale = new Vector3(1f,baseRayDistance, 1f);
		}
		
		protected override void	OnStart () {
			base.OnStart();
			originalPosition = __transform.position;
			CalculateLevitatingPosition();
		}
		
		private void	OnMouseDown(){
			if(activation.isActive == false) return;
			touchPositionOffset = Vector3.down * 5f;
			CalculateLevitatingPosition();
		}
		
		private void	OnMouseUp(){
			if(activation.isActive == false) return;
			touchPositionOffset = Vector3.zero;
			CalculateLevitatingPosition();
			amplifier.outputActor.activation.isActive = true;
		}
		
		private void CalculateLevitatingPosition () {
			// With a height of 10 the target sits 10 units above the start position, or 5 units
			// above while the mouse is held, because of the downward offset.
			levitatingPosition = originalPosition + Vector3.up * amplifier.levitatingHeight + touchPositionOffset;
		}
		
		protected override void	OnUpdate(){
			base.OnUpdate();
			
			if(activation.isActive){
				foreach(var trigger in amplifier.lookAtTriggers){
					if(trigger.triggering.isOn){
						CalcualteTargetRotation();
					}
				}
				// With no trigger on, the rotation keeps easing toward the last computed target
				// rotation.
				__transform.rotation = Quaternion.Lerp(__transform.rotation, targetRotation, amplifier.lookAtFilter);
			}
			
			if(activation.completion > 0f){
				__transform.position = Vector3.Lerp(__transform.position, levitatingPosition, amplifier.levitatingFilter);
			}
			// This is read after the beam is sized, so the beam uses the previous frame's
			// completion.
			beamMultiplier = amplifier.outputActor.activation.completion;
		}
		
	}
}
