/*
 * Pushes water settings, the collider's top and height, and one camera's view and projection
 * matrices into every listed material. Apply does the pushing; Update calls it only when the
 * object's height, vertical scale or the camera's pose changed since the previous frame, and the
 * editor calls it while the object is selected. Unity runs Start before the first Update, so the
 * cached height and scale exist when they are first compared.
 */
using UnityEngine;

namespace Solmevex {
	public class Render_Water : MonoBehaviour
	{
		public Material[] waterMaterials;
		public Color waterColor = Color.blue;
		public float waterShineIntensity = 0.75f;
		public float waterStartingDensity = 0.5f;
		public Camera waterProjectionCamera;
	
		private Transform _transform;
		private float _previousPosition_y;
		private float _previousScale_y;
		private Vector3 _previousWaterProjectionCameraPosition;
		/// <summary>
		/// Starts at its zero default, so the first Update normally sees a changed camera pose and
		/// calls Apply.
		/// </summary>
		private Quaternion _previousWaterProjectionCameraRotation;
		
		void OnDrawGizmosSelected()
		{
			Apply();
		}

		void Start()
		{
			_transform = this.GetComponent<Transform>();
			_previousPosition_y = _transform.position.y;
			_previousScale_y = _transform.localScale.y;
		}
		
		void Update()
		{
			// Static objects skip change tracking, so Apply then runs only from gizmo drawing or
			// outside calls.
			if (gameObject.isStatic)
				return;

			if (transform.position.y != _previousPosition_y ||
				transform.localScale.y != _previousScale_y ||
				waterProjectionCamera.transform.position != _previousWaterProjectionCameraPosition ||
				waterProjectionCamera.transform.rotation != _previousWaterProjectionCameraRotation)
			{
				Apply();
			}
			
			// Cached after the comparison so the next frame compares against this frame's values.
			_previousPosition_y = transform.position.y;
			_previousScale_y = transform.localScale.y;
			_previousWaterProjectionCameraRotation = waterProjectionCamera.transform.rotation;
			_previousWaterProjectionCameraPosition = waterProjectionCamera.transform.position;
		}
	
		public void Apply()
		{
			// Taken from the world-space collider bounds: bounds from y = -2 to y = 3 give top 3
			// and depth 5.
			float top = 		this.collider.bounds.max.y;
			float depth = 		this.collider.bounds.size.y;
		
			foreach (Material waterMaterial in waterMaterials)
			{
				waterMaterial.SetColor("_WaterColor",waterColor);
				waterMaterial.SetFloat("_WaterShineIntensity",waterShineIntensity);
				waterMaterial.SetFloat("_WaterStartingDensity",waterStartingDensity);
				waterMaterial.SetFloat("_WaterTop", top);
				waterMaterial.SetFloat("_WaterDepth", depth);
				waterMaterial.SetMatrix("_WaterViewMatrix", waterProjectionCamera.worldToCameraMatrix);
				waterMaterial.SetMatrix("_WaterProjectionMatrix", waterProjectionCamera.projectionMatrix);
			}
		}
	}
}
