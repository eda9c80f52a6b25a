/*
 * Rubbing trigger: while the pointer is held on the object and moving, a target distance grows,
 * and stalling or releasing shrinks it. A smoothed copy of that distance, divided by
 * rubber.distance, drives SetCompletion and a tint from the default color toward white. Releasing
 * at 95% or more locks completion at 1, marks it done and calls TurnOn.
 */
using UnityEngine;
using System;

namespace Solmevex
{
	public class God_Rubber : Internal_Trigger {
		[Serializable]
		public class Rubber {
			public float distance = 100f;
			public float                sensitivity = 0.1f;
			public float                falloff = 2f;
		}

		public Rubber           rubber;
		public override Color   editorColor { get { return new Color (28f / 255, 208f / 255, 156f / 255, 1.0f); } }

		private Color           defaultColor;
		private bool            rubbed;
		private bool            everTouched;
		private float           rubberCompletion;
		private bool            done;

		private Vector2         previousTouchPoint;
		private float           rubbedDistance;
		private float           rubbedDistanceFilter = 0.05f;
		private float           targetRubbedDistance;

		protected override void OnStart () {
			// The tint starts from the actor's activated material color when an actor exists,
			// otherwise from this renderer's own material.
			defaultColor = actor ? actor.visuals.activatedMaterial.color : renderer.material.color;
		}

		private void OnMouseDown() {
			if (!activation.isActive) { return; }
			everTouched = true;
			rubbed = true;
			previousTouchPoint = Input.mousePosition;
		}

		private void OnMouseUp () {
			rubbed = false;

			if (rubberCompletion >= 0.95f) {
				rubbed = false;
				rubberCompletion = 1f;
				UpdateForRubberCompletion();

				done = true;
				TurnOn();
			}
		}

		private void UpdateForRubberCompletion () {
			SetCompletion (rubberCompletion);
			renderer.material.color = Color.Lerp (defaultColor, Color.white, rubberCompletion);
		}

		private void Update () {
			if (!activation.isActive) { return; }

			if (!everTouched) {
				return;
			}

			if (triggering.isOneTime && done) {
				return;
			}

			float delta = Vector2.Distance (Input.mousePosition, previousTouchPoint);
			if (rubbed) {
				float change = delta * rubber.sensitivity;
				// Under one pixel of movement counts as stalling, so with sensitivity 0.1 and
				// falloff 2 the target drops 0.2 per frame, while a 20-pixel move adds 2.
				bool tooSmall = delta < 1f;
				if (tooSmall) {
					change = -rubber.sensitivity * rubber.falloff;
				}
				
				targetRubbedDistance += change;
				targetRubbedDistance = Mathf.Clamp (targetRubbedDistance, 0, rubber.distance);
			} else {
				// Once released, an unfinished rub drains back toward zero.
				targetRubbedDistance = 0;
			}

			// Moves 5% of the remaining gap each frame, e.g. going from 0 toward 100 gives 5, then
			// 9.75.
			rubbedDistance = Mathf.Lerp (rubbedDistance, targetRubbedDistance, rubbedDistanceFilter);
			rubberCompletion = rubbedDistance / rubber.distance;

			UpdateForRubberCompletion();
			
			targetRubbedDistance = Mathf.Clamp (targetRubbedDistance, 0, rubber.distance);
			previousTouchPoint = Input.mousePosition;

		}

	}
}
