/*
 * Each time one of its triggers turns on, restarts every assigned effect object and spawns a new
 * copy of each effect prefab at this object's position.
 */
using UnityEngine;

namespace Solmevex
{
	public class Actor_Effect : Internal_Actor {
		
		public	GameObject[]	effectsToPlay;
		public	GameObject[]	effectPrefabs;
	
		protected override void OnStart () {
			base.OnStart ();
		}
		
		public override void OnTriggerChange (Internal_Trigger trigger) {
			base.OnTriggerChange(trigger);
			if(trigger.triggering.isOn)
				PlayEffects();
		}
		
		private void PlayEffects () {
			for (int i = 0; i < effectsToPlay.Length; i++) {
				if(effectsToPlay[i]){
					// Disabling and then enabling restarts components that act on enable.
					// Unassigned slots are skipped.
					effectsToPlay[i].SetActive(false);
					effectsToPlay[i].SetActive(true);
				}
			}
			
			for (int i = 0; i < effectPrefabs.Length; i++) {
				Instantiate(effectPrefabs[i], transform.position, Quaternion.identity);
			}
		}
	
	}
}
