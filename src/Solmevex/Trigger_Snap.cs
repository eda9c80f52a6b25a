/*
 * When the masked trigger admits snap.target, blends that object's position, rotation and scale
 * toward snap.targetTransform over timing.duration seconds. OnMaskedTriggerEnter starts the timer,
 * and Update feeds the elapsed fraction to the layout step until it reaches 1.
 */
using UnityEngine;
using System;

namespace Solmevex
{
	public class Trigger_Snap : Trigger {
		[Serializable]
		public class Snap {
			public GameObject		target;
			public Transform		targetTransform;
		}

		[Serializable]
		public class Timing {
			public float			duration = 1.0f;
		}

		public Snap     		snap;
		public Timing			timing;

		protected float animationStartTime;
		protected float animationEndTime;
		protected bool isAnimating;

		protected override void OnMaskedTriggerEnter (Collider collider) {
			base.OnMaskedTriggerEnter (collider);

			// Any other collider still gets the base handling but starts no snap.
			if (collider.gameObject != snap.target) { return; }
			StartSnapAnimation();
		}

		private void Update () {
			if (isAnimating) {
				bool finishedDelay = Time.time >= animationStartTime;
				if (finishedDelay) {
					
					// Elapsed fraction of duration, e.g. 0.25 s into a 1 s snap gives 0.25; a zero
					// duration snaps at once.
					float completion = (Time.time >= animationEndTime) ? 1f : 1f - Mathf.Clamp01 ((animationEndTime - Time.time) / timing.duration);
					LayoutForAnimationCompletion (completion);
					if (completion >= 1f) {
						isAnimating = false;
						LayoutForAnimationCompletion (1f);
					}
				}
			}
		}

		private void LayoutForAnimationCompletion (float animationCompletion) {
			// Each frame lerps from the current pose, not the start pose, so motion eases in
			// toward the target; e.g. at 0.5 it covers half the remaining gap, and it lands
			// exactly at 1.
			snap.target.transform.position = Vector3.Lerp (snap.target.transform.position, snap.targetTransform.position, animationCompletion);
			snap.target.transform.rotation = Quaternion.Lerp (snap.target.transform.rotation, snap.targetTransform.rotation, animationCompletion);
			snap.target.transform.localScale = Vector3.Lerp (snap.target.transform.localScale, snap.targetTransform.localScale, animationCompletion);
		}

		private void StartSnapAnimation () {
			animationStartTime = Time.time;
			// A new entry during a snap restarts the timer from now.
			animationEndTime = Time.time + timing.duration;
			isAnimating = true;
		}

	}
}
