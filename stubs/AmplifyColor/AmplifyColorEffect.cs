// Stand-in for Amplify Color's camera effect: the settings it is configured with (no colour grading here).
using UnityEngine;

public class AmplifyColorEffect : MonoBehaviour {
	public AmplifyColor.Quality QualityLevel = AmplifyColor.Quality.Standard;
	public float BlendAmount;
	public Texture LutTexture;
	public Texture LutBlendTexture;
	public Texture MaskTexture;
	public bool UseVolumes;
	public float ExitVolumeBlendTime = 1f;
	public Transform TriggerVolumeProxy;
	public LayerMask VolumeCollisionMask;
}
