using UnityEngine;
using System.Collections;

namespace Solmevex {
	public class Levitate : MonoBehaviour {

		public enum Axis {
			X,
			Y,
			Z
		}

		/// <summary>
		/// Y unless Setup picks X or Z; Setup never sets it back to up, so switching axis back to Y
		/// at runtime has no effect.
		/// </summary>
		private Vector3 levitationAxis = Vector3.up;
		public Axis axis = Axis.Y;
		public float frameRate = 60f;
		public float amount = 40f;
		public float speed = 0.025f;
		public float phase = 0f;
		
		void Start () {
			Setup();
		}
		
		/// <summary>
		/// Start and OnEnable both call Setup on the first enable; Setup restarts the one
		/// coroutine, so the motion is not doubled.
		/// </summary>
		void OnEnable () {
			Setup();
		}
		
		void Setup() {
			if (axis == Axis.X) {
				levitationAxis = Vector3.right;
			}
			if (axis == Axis.Z) {
				levitationAxis = Vector3.forward;
			}
			StopCoroutine("AnimationFrameCoroutine");
			StartCoroutine("AnimationFrameCoroutine");
		}
		
		void OnDisable () {
			StopCoroutine("AnimationFrameCoroutine");
		}
		
		IEnumerator AnimationFrameCoroutine () {
			while (true) {
				AnimationFrame();
				yield return new WaitForSeconds(1f/frameRate);
			}
		}
		
		void AnimationFrame () {
			// Translate adds the sine each step, so the position swings around its start; with
			// speed 0.025 one period takes about 251 steps, about 4.2 s at 60 per second.
			phase += speed;
			float angle = Mathf.Sin(phase);
			float offset = angle * amount;
			transform.Translate(levitationAxis * offset);
		}
	}
}
