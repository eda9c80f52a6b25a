/*
 * Moves the AmplifyColorEffect settings found on this object onto the main camera, replacing the
 * effects the camera had before.
 */
using UnityEngine;

public class Tools_LUT : MonoBehaviour {
	
	void Awake () {
		AmplifyColorEffect[] configuredByShortcode = GetComponents<AmplifyColorEffect>();
		// If none are configured here, the camera's effects stay as they are.
		if (configuredByShortcode.Length == 0) return;
		// Taken before copies are added, so only the old effects are destroyed below.
		AmplifyColorEffect[] existingForCamera = Camera.main.gameObject.GetComponents<AmplifyColorEffect>();
		// add our configured ones
		foreach (var effect in configuredByShortcode) {
			var newEffect = Camera.main.gameObject.AddComponent<AmplifyColorEffect>();
			newEffect.QualityLevel = effect.QualityLevel;
			newEffect.BlendAmount = effect.BlendAmount;
			newEffect.LutTexture = effect.LutTexture;
			newEffect.LutBlendTexture = effect.LutBlendTexture;
			newEffect.MaskTexture = effect.MaskTexture;
			newEffect.UseVolumes = effect.UseVolumes;
			newEffect.ExitVolumeBlendTime = effect.ExitVolumeBlendTime;
			newEffect.TriggerVolumeProxy = effect.TriggerVolumeProxy;
			newEffect.VolumeCollisionMask = effect.VolumeCollisionMask;
		}
		// remove existing instances
		foreach (var effect in existingForCamera) {
			Destroy(effect);
		}
	}
}
