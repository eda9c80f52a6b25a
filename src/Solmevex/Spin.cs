/*
 * Spins the object about a world axis through its own position, turning anglePerFrame degrees on
 * each coroutine tick, with frameRate ticks per second.
 */
using UnityEngine;
using System.Collections;

namespace Solmevex {
	public class Spin : MonoBehaviour {
		public enum Axis {
			X,
			Y,
			Z
		}

		private Vector3 rotationAxis = Vector3.up;
		public Axis axis = Axis.Y;
		public float frameRate = 60f;
		/// <summary>
		/// Degrees per tick; at 60 ticks per second, 1 degree gives about 60 degrees per second.
		/// </summary>
		public float anglePerFrame = 1f;
		
		void Start () {
			Setup();
		}
		
		/// <summary>
		/// Start and OnEnable both call Setup on the first enable; Setup restarts the one
		/// coroutine.
		/// </summary>
		void OnEnable () {
			Setup();
		}
		
		void Setup () {
			// Y needs no case because the axis field starts as Vector3.up.
			if (axis == Axis.X) {
				rotationAxis = Vector3.right;
			}
			if (axis == Axis.Z) {
				rotationAxis = Vector3.forward;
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
				// Wait times below one frame still take a frame, so ticks never outpace rendering.
				yield return new WaitForSeconds(1f / frameRate);
			}
		}
		
		void AnimationFrame () {
			transform.RotateAround(transform.position, rotationAxis, anglePerFrame);
		}
	}
}
