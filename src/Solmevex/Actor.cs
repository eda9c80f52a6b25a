/*
 * Drives a visual object from the inherited activation's completion value. Its local position,
 * rotation and scale are interpolated between the pose captured at startup and that pose plus the
 * configured offsets, and its material is swapped or tinted. Activation changes also toggle the
 * state object lists. The start of an actor animation plays the on or off sound. The Capture
 * methods must run before any layout, so that the start and end poses exist.
 */
using UnityEngine;

namespace Solmevex
{
	public class Actor : Internal_Actor {

		[System.Serializable]
		public class Visuals {
			public GameObject					visualObject;
			[HideInInspector]
			public	Transform					__visualObjectTransform;
			public	bool						blendMainColor		= false;
			public	Material					inactivatedMaterial;
			public	Material					activatedMaterial;
			public	Vector3						activationTranslation	= new Vector3(0f, 1f, 0f);
			public	Vector3						activationRotation		= Vector3.zero;
			public	Vector3 					activationScale			= Vector3.zero;
		}
		public Visuals		visuals;
		
		
		[System.Serializable]
		public class Sounds {
			public AudioSource	onSound;
			public AudioSource	offSound;
		}
		public Sounds		sounds;
		
		
		[System.Serializable]
		public class StateObjects {
			public GameObject[]		inactiveObjects;
			public GameObject[]		activeObjects;
		}
		public StateObjects	stateObjects;
		
		/// <summary>
		/// Start and end poses for layout. Each activated value is the original plus the matching
		/// offset in visuals, and each Capture method sets both together.
		/// </summary>
		protected Vector3 originalLocalPosition;
		protected Vector3 originalLocalRotation;
		protected Vector3 originalLocalScale;
		protected Vector3 activatedLocalPosition;
		protected Vector3 activatedLocalRotation;
		protected Vector3 activatedLocalScale;
		
		private double startingTime;
		private float timeUntilDontPlayAnySound = 1f;
		
		protected override void	OnSelect(){
			if(visuals.visualObject == null)
				visuals.visualObject = gameObject;
		}
		
		private void Awake () {
			if(visuals.visualObject == null)
				visuals.visualObject = gameObject;
			// The cached transform is read by every capture and layout, so visualObject has to be
			// resolved before this line.
			visuals.__visualObjectTransform	= visuals.visualObject.GetComponent<Transform>();
			CaptureOriginalTransform();
			
			startingTime = Time.realtimeSinceStartup;
		}
		
		protected override void	OnStart(){
			if(visuals.visualObject == null)
				visuals.visualObject = gameObject;
			// Captures again so that pose changes made after Awake become the origin. It then lays
			// out for the current completion through the variant that skips the base layout call.
			CaptureOriginalTransform();
			LayoutForCompletionWithoutObservers(activation.completion);
		}
		
		public void	CaptureOriginalTransform(){
			CaptureOriginalPosition();
			CaptureOriginalRotation();
			CaptureOriginalScale();
		}
		
		public void CaptureOriginalPosition () {
			originalLocalPosition	= visuals.__visualObjectTransform.localPosition;
			// Example: an original of (2,0,0) with the default translation (0,1,0) gives an
			// activated position of (2,1,0). The default zero scale offset leaves the scale
			// unchanged.
			activatedLocalPosition	= originalLocalPosition + visuals.activationTranslation;	
		}
		
		public void CaptureOriginalRotation () {
			originalLocalRotation	= visuals.__visualObjectTransform.localRotation.eulerAngles;
			activatedLocalRotation	= originalLocalRotation + visuals.activationRotation;	
		}
		
		public void CaptureOriginalScale () {
			originalLocalScale		= visuals.__visualObjectTransform.localScale;
			activatedLocalScale		= originalLocalScale + visuals.activationScale;
		}
		
		protected override void OnActivationChange () {
			base.OnActivationChange();
			LayoutStateObjects();
			LayoutMaterial();
		}
		
		protected override void OnActorAnimationDidBegin () {
			// isActive_internal picks the sound. If no AudioSource is set for that direction,
			// nothing plays.
			if(activation.isActive_internal == true){
				if(sounds.onSound != null)
					sounds.onSound.Play();
			}else{
				if(sounds.offSound != null)
					sounds.offSound.Play();
			}
		}
		
		/// <summary>
		/// Objects in the inactive list are shown only while inactive, and objects in the active
		/// list only while active. Null entries are skipped.
		/// </summary>
		private void LayoutStateObjects () {
			foreach(GameObject go in stateObjects.inactiveObjects)
				if(go != null)
					go.SetActive(activation.isActive_internal == false);
			
			foreach(GameObject go in stateObjects.activeObjects)
				if(go != null)
					go.SetActive(activation.isActive_internal == true);
		}

		private void LayoutMaterial(){
			if(visuals.visualObject.renderer == null) return;
			// The material follows isActive rather than completion, so it switches at once while
			// the pose may still be animating. A null material for the current state leaves the
			// current material in place.
			SetMaterialIfAny(activation.isActive ? visuals.activatedMaterial : visuals.inactivatedMaterial);
			// With both materials set, the colour blends by completion. At 0.25 the tint is a
			// quarter of the way from the inactive colour to the active colour.
			if(visuals.blendMainColor && visuals.inactivatedMaterial != null && visuals.activatedMaterial != null){
				var from = visuals.inactivatedMaterial.color;
				var to = visuals.activatedMaterial.color;
				// Tints the visual object's instanced material, so it is not shared with others.
				visuals.visualObject.renderer.material.color = Color.Lerp(from, to, activation.completion);
			}
		}
		
		protected virtual void SetMaterialIfAny (Material material) {
			if(visuals.visualObject.renderer == null) return;
			if(material == null) return;
			visuals.visualObject.renderer.material = material;
		}

		public virtual void Layout () {
			LayoutForCompletion(activation.completion);
		}

		protected override void LayoutForCompletion (float completion) {
			base.LayoutForCompletion(completion);
			LayoutForCompletionWithoutObservers(completion);
		}
		
		private void LayoutForCompletionWithoutObservers(float completion){
			// A NaN completion snaps back to the original pose instead of interpolating.
			if(float.IsNaN(completion)){
				visuals.__visualObjectTransform.localPosition	= originalLocalPosition;
				visuals.__visualObjectTransform.localRotation	= Quaternion.Euler(originalLocalRotation);
				visuals.__visualObjectTransform.localScale		= originalLocalScale;
			}else{
				// Vector3.Lerp and Quaternion.Lerp clamp completion to 0..1, so values outside
				// that range give the end poses.
				visuals.__visualObjectTransform.localPosition	= Vector3.Lerp(originalLocalPosition, activatedLocalPosition, completion);
				visuals.__visualObjectTransform.localRotation	= Quaternion.Lerp(Quaternion.Euler(originalLocalRotation), Quaternion.Euler(activatedLocalRotation), completion);
				visuals.__visualObjectTransform.localScale		= Vector3.Lerp(originalLocalScale, activatedLocalScale, completion);
			}
			LayoutMaterial();
		}
		
	}
}
