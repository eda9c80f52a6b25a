/*
 * Reacts to a click or tap on this object's collider by restarting its UITweeners, switching
 * listed objects on or off, playing a random clip through AudioManager and replaying particle
 * systems. particlePlayMode picks one random system, the whole array, each system with its
 * children, or only the system whose index matches the clip played.
 */
using UnityEngine;

public class PlayEffectsOnTap : MonoBehaviour {
	public AudioClip[] audioClips;
	public ParticleSystem[] particleSystems;
	[System.Serializable]
	public enum ParticlePlayMode { PlayOneRandomly, PlayAllInArray, PlayAllInAllChildren, SyncIndexesWithSoundEffects, SyncIndexesWithSoundEffectsInAllChildren }
	public ParticlePlayMode particlePlayMode;
	public GameObject[] activateOnTap;
	public GameObject[] deactivateOnTap;
	private ParticleSystem randomParticleSystem;
	private ParticleSystem[] allParticleSystems;
	private UITweener[] uiTweeners;
	private bool showCollider;
	
	void Awake () {
		// Only tweeners on this same object are collected, and only once, so tweeners added later
		// or on children are not restarted.
		uiTweeners = gameObject.GetComponents<UITweener>();
		
		if(showCollider)
			ShowCollider();
	}
	
	void ShowCollider () {
		GameObject colliderDebugObject = null;
		string colliderType = collider.GetType().ToString();
		
		if(colliderType == "UnityEngine.BoxCollider") {
			colliderDebugObject = GameObject.CreatePrimitive(PrimitiveType.Cube);
			colliderDebugObject.transform.parent = transform;
			BoxCollider colliderComponent = GetComponent<BoxCollider>();
			colliderDebugObject.transform.localPosition = colliderComponent.center;
			colliderDebugObject.transform.localScale = new Vector3(colliderComponent.size.x, colliderComponent.size.y, colliderComponent.size.z);
			colliderDebugObject.transform.rotation = transform.rotation;
		}
		
		if(colliderDebugObject != null) {
			colliderDebugObject.name = name + " (collider debug object)";
			colliderDebugObject.renderer.material = null;
			Destroy(colliderDebugObject.collider);
		}
	}
	
	void OnMouseDown () {
		// Reset and play tweens
		
		for(int i = 0; i < uiTweeners.Length; i++) {
			// Resetting before PlayForward makes each tap replay the tween from its start, even if
			// it was mid-play.
			uiTweeners[i].ResetToBeginning();
			uiTweeners[i].PlayForward();
		}
		
		// Activate and deactivate game objects
		
		if(activateOnTap.Length > 0) {
			// Empty slots are skipped; deactivation runs after activation, so an object listed in
			// both arrays ends inactive.
			foreach(GameObject activateTarget in activateOnTap)
				if(activateTarget)
					activateTarget.SetActive(true);
		}
		
		if(deactivateOnTap.Length > 0) {
			foreach(GameObject deactivateTarget in deactivateOnTap)
				if(deactivateTarget)
					deactivateTarget.SetActive(false);
		}
		
		// Sound
		
		int playingSound = AudioManager.audioManager.PlaySoundRandomFromPool(audioClips, 1f);
		
		// Play particle effects
		
		if(particleSystems.Length > 0) {
			if(particlePlayMode == ParticlePlayMode.PlayAllInArray) {
				foreach(ParticleSystem particle in particleSystems) {
					// Stopping before Play restarts a system that is already emitting instead of
					// leaving it running.
					particle.Stop();
					particle.Play();
				}
			} 
			else if(particlePlayMode == ParticlePlayMode.PlayOneRandomly) {
				// The integer Random.Range excludes its upper bound, so with three systems the
				// index is 0, 1 or 2.
				randomParticleSystem = particleSystems[Random.Range(0, particleSystems.Length)];
				randomParticleSystem.Stop();
				randomParticleSystem.Play();
			} 
			else if(particlePlayMode == ParticlePlayMode.PlayAllInAllChildren) {
				foreach(ParticleSystem particle in particleSystems) {
					particle.Stop();
					particle.Play();
					// GetComponentsInChildren also returns the system itself, so it is stopped and
					// played a second time here.
					allParticleSystems = particle.GetComponentsInChildren<ParticleSystem>();
					
					foreach(ParticleSystem childParticle in allParticleSystems) {
						childParticle.Stop();
						childParticle.Play();
					}
				}
			} 
			else if(particlePlayMode == ParticlePlayMode.SyncIndexesWithSoundEffects) {
				// The clip index doubles as the particle index, so audioClips and particleSystems
				// must be ordered to match; -1 is treated as no clip played.
				if(playingSound != -1 && particleSystems[playingSound]) {
					particleSystems[playingSound].Stop();
					particleSystems[playingSound].Play();
				}
			} 
			else if(particlePlayMode == ParticlePlayMode.SyncIndexesWithSoundEffectsInAllChildren) {
				if(playingSound != -1 && particleSystems[playingSound]) {
					particleSystems[playingSound].Stop();
					particleSystems[playingSound].Play();
					allParticleSystems = particleSystems[playingSound].GetComponentsInChildren<ParticleSystem>();
					
					foreach(ParticleSystem childParticle in allParticleSystems) {
						childParticle.Stop();
						childParticle.Play();
					}
				}
			}
		}
	}
}
