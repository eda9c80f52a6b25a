/*
 * Flies the object toward one of several targets, chosen by the trigger that changed, by the
 * targetIndex field, or through SetTarget. It heads for a random point around the target and picks
 * a new point when it leaves the target's trigger volume. It eases its velocity toward that
 * heading each frame.
 */
using UnityEngine;

namespace Solmevex
{
	public class Actor_Fly : Internal_Actor {
	
		[System.Serializable]
		public class Movement {
			public 	float					randomTargetRadiusMultiplier	= 2f;
			public 	float					speed		= 5f;
		}
		
		public 	GameObject[]			targets;
		public 	int						targetIndex;
		private int						previousTargetIndex;
		public 	Movement				movement;
		
		private GameObject				target;
		private Vector3					targetTranslation;
		private float					targetSize;
		private Vector3					velocity;
		private Vector3					currentRandomOffset				= Vector3.zero;
		

		
		public override void OnTriggerChange (Internal_Trigger trigger) {
			base.OnTriggerChange(trigger);
			// A trigger not found in activation.triggers gives -1, which SetTargetIndex clamps to
			// target 0.
			var triggerIndex = System.Array.IndexOf<Internal_Trigger>(activation.triggers, trigger);
			SetTargetIndex(triggerIndex);
		}
		
		public void SetTargetIndex (int index) {
			index = Mathf.Clamp(index, 0, targets.Length-1);
			target = targets[index];
			SetTarget(target);
		}
		
		public void SetTarget (GameObject target_) {
			target = target_;
			// The size is the mean scale: a scale of (2,4,6) gives 4. It serves as the arrival
			// distance and as the base of the offset radius.
			targetSize = (target.transform.localScale.x + target.transform.localScale.y + target.transform.localScale.z) / 3f;
		}
		
		protected override void OnStart () {
			SetTargetIndex(0);
		}
		
		void OnTriggerExit(Collider collider){
			if(collider.gameObject == target){
				RandomizeTarget();
			}
		}
		
		void RandomizeTarget () {
			// With a size of 4 and a multiplier of 2, the offset lies within 8 units of the
			// target.
			currentRandomOffset = Random.insideUnitSphere * (targetSize * movement.randomTargetRadiusMultiplier);
		}
		
		protected override void	OnUpdate(){
			
			// A targetIndex edited at run time takes effect on the next frame.
			if(targetIndex != previousTargetIndex){
				SetTargetIndex(targetIndex);
			}
			previousTargetIndex = targetIndex;
			
			var distance = Vector3.Distance(transform.position, target.transform.position);
			if(distance > targetSize){
				var random = target.transform.position + currentRandomOffset;
				// The heading is recomputed only while farther away than targetSize, and the last
				// heading is kept inside it. At speed 5 and 0.02 s per frame, its length is 1
				// unit.
				targetTranslation = (random - transform.position).normalized * movement.speed * Time.deltaTime * 10f;
			}
			velocity = Vector3.Lerp(velocity, targetTranslation, 0.05f);
			transform.Translate(velocity);
		}
		
	}
}
