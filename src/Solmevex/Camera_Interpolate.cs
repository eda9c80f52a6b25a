/*
 * Blends this object's transform, plus field of view and clip planes if it has a Camera, from
 * their starting values toward a target camera as the player character nears a focus object. Each
 * frame it measures the character-to-focus distance on one axis or in 3D and turns it into a
 * closeness from 0 to 1. It smooths that closeness with a per-frame filter and interpolates
 * everything by the smoothed value. Start must record the originals before Update runs, and the
 * shared movement controller must already expose the character.
 */
using UnityEngine;
namespace Solmevex
{
	public class Camera_Interpolate : MonoBehaviour {
		public enum Mode {
			Absolute,
			Directional
		}
		
		public enum Axis {
			X,
			Y,
			Z,
			XYZ
		}
		
		public enum Direction {
			Negative,
			Positive
		}
		
		public GameObject focus;
		
		public Camera targetCamera;
		
		public float maximumDistance;
		
		public Camera_Interpolate.Mode mode;
		
		public Camera_Interpolate.Axis axis = Camera_Interpolate.Axis.XYZ;
		
		public Camera_Interpolate.Direction direction;
		
		public bool local;
		
		/// <summary>
		/// The fraction of the remaining gap closed each frame, so the smoothing speed depends on
		/// frame rate. At 0.05, about 14 frames close half the gap.
		/// </summary>
		public float filter = 0.05f;
		
		/// <summary>
		/// Readouts of the last measured distance and the unsmoothed closeness, hidden from the
		/// inspector.
		/// </summary>
		[HideInInspector]
		public float d_distance;
		
		[HideInInspector]
		public float d_targetCompletion;
		
		private GameObject character;
		
		private Vector3 originalCameraPosition;
		
		private Quaternion originalCameraRotation;
		
		private Vector3 originalCameraLocalPosition;
		
		private Quaternion originalCameraLocalRotation;
		
		private float originalCameraFieldOfView;
		
		private float originalCameraNearClipPlane;
		
		private float originalCameraFarClipPlane;
		
		private float completion;
		
		private float targetCompletion;
		
		private void Start ()
		{
			this.character = Controls_CharacterMovement.shared.character;
			this.originalCameraPosition = base.transform.position;
			this.originalCameraRotation = base.transform.rotation;
			this.originalCameraLocalPosition = base.transform.localPosition;
			this.originalCameraLocalRotation = base.transform.localRotation;
			// Lens values are recorded here, and blended later, only when this object has a Camera
			// component.
			if (base.camera != null) {
				this.originalCameraFieldOfView = base.camera.fieldOfView;
				this.originalCameraNearClipPlane = base.camera.nearClipPlane;
				this.originalCameraFarClipPlane = base.camera.farClipPlane;
			}
		}
		
		private void Update ()
		{
			float distance;
			switch (this.axis) {
			case Camera_Interpolate.Axis.X:
				{
					distance = this.character.transform.position.x - this.focus.transform.position.x;
					break;
				}
			case Camera_Interpolate.Axis.Y:
				{
					distance = this.character.transform.position.y - this.focus.transform.position.y;
					break;
				}
			case Camera_Interpolate.Axis.Z:
				{
					distance = this.character.transform.position.z - this.focus.transform.position.z;
					break;
				}
			case Camera_Interpolate.Axis.XYZ:
				{
					distance = Vector3.Distance (this.character.transform.position, this.focus.transform.position);
					break;
				}
			default:
				{
					distance = Vector3.Distance (this.character.transform.position, this.focus.transform.position);
					break;
				}
			}
			// Absolute mode ignores which side of the focus the character is on. Directional mode
			// keeps only one side. For example, Positive with a distance of -3 clamps to 0, so a
			// character on the other side counts as being at the focus and targets full blend.
			if (this.mode == Camera_Interpolate.Mode.Absolute) {
				distance = Mathf.Abs (distance);
			} else {
				if (this.direction == Camera_Interpolate.Direction.Negative) {
					distance = Mathf.Clamp (-distance, 0f, this.maximumDistance);
				}
				if (this.direction == Camera_Interpolate.Direction.Positive) {
					distance = Mathf.Clamp (distance, 0f, this.maximumDistance);
				}
			}
			this.d_distance = distance;
			if (distance > this.maximumDistance) {
				distance = this.maximumDistance;
			}
			// Maps distance to closeness. With maximumDistance 10, a distance of 4 gives 0.6, and
			// anything at or beyond 10 gives 0.
			float normalDistance = 1f - distance / this.maximumDistance;
			// completion starts at 0, so the camera eases in from its original pose even if the
			// character begins right at the focus.
			this.completion = Mathf.Lerp (this.completion, normalDistance, this.filter);
			this.d_targetCompletion = normalDistance;
			// The originals were recorded both as local and as world values in Start, so either
			// mode blends from the matching starting pose.
			if (this.local) {
				base.transform.localPosition = Vector3.Lerp (this.originalCameraLocalPosition, this.targetCamera.transform.localPosition, this.completion);
				base.transform.localRotation = Quaternion.Lerp (this.originalCameraLocalRotation, this.targetCamera.transform.localRotation, this.completion);
			} else {
				base.transform.position = Vector3.Lerp (this.originalCameraPosition, this.targetCamera.transform.position, this.completion);
				base.transform.rotation = Quaternion.Lerp (this.originalCameraRotation, this.targetCamera.transform.rotation, this.completion);
			}
			if (base.camera != null) {
				base.camera.fieldOfView = Mathf.Lerp (this.originalCameraFieldOfView, this.targetCamera.fieldOfView, this.completion);
				base.camera.nearClipPlane = Mathf.Lerp (this.originalCameraNearClipPlane, this.targetCamera.nearClipPlane, this.completion);
				base.camera.farClipPlane = Mathf.Lerp (this.originalCameraFarClipPlane, this.targetCamera.farClipPlane, this.completion);
			}
		}
	}
}
