/*
 * Works a water jet like a button: a press, by mouse or by the first trigger entering, stops this
 * object's emitter, speeds up every linked emitter and starts growing its box collider along z;
 * the release undoes the speed change and shrinks each collider toward its size before the first
 * press. Growth and shrinking run as chains of short coroutines that every new press or release
 * cancels.
 */
using UnityEngine;
using System.Collections;

namespace Solmevex
{
	public class Actor_Water : Internal_Actor {

		public ParticleSystem selfEmitter;
		public ParticleSystem[] linkedEmitters;

		public bool isVertical;

		private float targetColliderSize;
		private System.Collections.Generic.Dictionary<BoxCollider, float> startColliderSizes = new System.Collections.Generic.Dictionary<BoxCollider, float>();
		private int collidingTriggers; 
		

		protected override void OnStart () {
			base.OnStart ();
		}
		
		protected override void OnUpdate () {
			base.OnUpdate ();
		}
		
		void OnMouseDown() {
			// Stops any grow or shrink chain still running, so scaling restarts from the
			// collider's current size.
			StopAllCoroutines();
			selfEmitter.enableEmission = false;
			foreach (ParticleSystem p in linkedEmitters){
			// 1.5 + 1/n for n linked emitters: 2 give 2.0, 4 give 1.75. Release divides by the
			// same factor.
			float pSpeedModifier = 1.5f + 1f/linkedEmitters.Length;
			
			p.startSpeed *= pSpeedModifier;
			
			BoxCollider collider = p.gameObject.GetComponent<BoxCollider>();
			// Example with size 3 and factor 2: vertical target 6, otherwise 3 * 2 * 2 * 2 = 24.
			if(isVertical) targetColliderSize = collider.size.z * pSpeedModifier;
			else targetColliderSize = collider.size.z * pSpeedModifier * pSpeedModifier * pSpeedModifier;
			// Each jet's size before its first press is recorded once; every shrink returns it there.
			if(!startColliderSizes.ContainsKey(collider)) startColliderSizes[collider] = collider.size.z;
			StartCoroutine(ScaleCollider(true, collider, targetColliderSize, startColliderSizes[collider]));
			}
		}
		
		void OnMouseUp() {
			StopAllCoroutines();
			selfEmitter.enableEmission = true;
			foreach (ParticleSystem p in linkedEmitters){
			float pSpeedModifier = 1.5f + 1f/linkedEmitters.Length;
			
			p.startSpeed /= pSpeedModifier;
			
			BoxCollider collider = p.gameObject.GetComponent<BoxCollider>();
			if(isVertical)targetColliderSize = collider.size.z / pSpeedModifier;
			else targetColliderSize = collider.size.z / pSpeedModifier / pSpeedModifier / pSpeedModifier;
			
			
			StartCoroutine(ScaleCollider(false, collider, targetColliderSize, startColliderSizes[collider]));
			}
		}
		
		/// <summary>
		/// Steps the collider every 0.03 s, +0.12 when growing and -0.2 when shrinking, keeping its
		/// centre at half its length so it grows from the origin out.
		/// </summary>
		IEnumerator ScaleCollider (bool scaleUp, BoxCollider collider, float targetSize, float startColliderSize) {
			// Each call waits 0.03 s, takes one step and starts a new coroutine for the next;
			// growing 3 to 6 takes about 25 steps, roughly 0.75 s.
			yield return new WaitForSeconds(0.03f);
			if(scaleUp){
			collider.size = new Vector3(collider.size.x, collider.size.y, collider.size.z + 0.12f);
			collider.center = new Vector3(collider.center.x, collider.center.y, collider.size.z / 2f);
			if(targetSize > collider.size.z) StartCoroutine(ScaleCollider (scaleUp, collider, targetSize, startColliderSize));
			else{
				collider.size = new Vector3(collider.size.x, collider.size.y, targetSize);
				collider.center = new Vector3(collider.center.x, collider.center.y, collider.size.z / 2f);
				}
			}
			
			else{
				// A shrink that runs to its end stops at the recorded start size, whatever target
				// was passed; 6 down to 3 takes about 15 steps.
				targetSize = startColliderSize;
				collider.size = new Vector3(collider.size.x, collider.size.y, collider.size.z - 0.2f);
				collider.center = new Vector3(collider.center.x, collider.center.y, collider.size.z / 2f);
				if(targetSize < collider.size.z)StartCoroutine(ScaleCollider (scaleUp, collider, targetColliderSize, startColliderSize));
				else{
					collider.size = new Vector3(collider.size.x, collider.size.y, targetSize);
					collider.center = new Vector3(collider.center.x, collider.center.y, collider.size.z / 2f);
					}
			}
		}
		
		/// <summary>
		/// The counter makes only the first trigger entering act like a press and only the last exit
		/// act like a release.
		/// </summary>
		void OnTriggerEnter (Collider other) {
			if (collidingTriggers == 0) OnMouseDown();
			collidingTriggers++;
		}
		
		void OnTriggerExit (Collider other) {
			// Decrementing first means only the exit that empties the count releases.
			collidingTriggers--;
			if (collidingTriggers == 0) OnMouseUp();
		}
	}
}
