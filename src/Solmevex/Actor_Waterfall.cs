/*
 * Fits a waterfall's particles and water planes between the falling emitter and a water collider,
 * and scales emission rates and plane widths by the actor's completion. OnStart records the
 * authored emission rates and plane x scales as full-strength values, lays out the geometry, then
 * applies the current completion. OnUpdate reruns the geometry layout. Completion changes only
 * rescale from those stored values, so they must be captured before the first LayoutForCompletion
 * call.
 */
using UnityEngine;
namespace Solmevex
{
	public class Actor_Waterfall : Actor {
		public ParticleSystem fallingParticle;
		
		public ParticleSystem foamParticle;
		
		public GameObject[] waterPlanes;
		
		public BoxCollider waterCollider;
		
		[HideInInspector]
		public float fallingParticleByHeight = 125f;
		
		private float _fallingParticleEmissionRate;
		
		private float _foamParticleEmissionRate;
		
		private float bottom_y;
		
		private float foamHeight;
		
		private float height;
		
		private float[] waterPlaneScales_x;
		
		/// <summary>
		/// Geometry layout and emission scaling are skipped unless both particle systems are set.
		/// </summary>
		private bool particlesAssigned {
			get {
				return this.fallingParticle != null && this.foamParticle != null;
			}
		}
		
		protected override void OnStart ()
		{
			base.OnStart ();
			if (this.particlesAssigned) {
				this._fallingParticleEmissionRate = this.fallingParticle.emissionRate;
				this._foamParticleEmissionRate = this.foamParticle.emissionRate;
			}
			this.waterPlaneScales_x = new float[this.waterPlanes.Length];
			for (int i = 0; i < this.waterPlanes.Length; i++) {
				if (this.waterPlanes [i]) {
					this.waterPlaneScales_x [i] = this.waterPlanes [i].transform.localScale.x;
				}
			}
			this.LayoutWater ();
			this.LayoutForCompletion (base.activation.completion);
		}
		
		/// <summary>
		/// Public so the layout can be refreshed on demand. It re-reads the current plane x scales
		/// as the full-width values before laying out the geometry.
		/// </summary>
		public void LayoutWater ()
		{
			this.waterPlaneScales_x = new float[this.waterPlanes.Length];
			for (int i = 0; i < this.waterPlanes.Length; i++) {
				if (this.waterPlanes [i]) {
					this.waterPlaneScales_x [i] = this.waterPlanes [i].transform.localScale.x;
				}
			}
			this.LayoutGeometry ();
		}
		
		protected override void OnUpdate ()
		{
			this.LayoutGeometry ();
		}
		
		private void LayoutGeometry ()
		{
			if (!this.particlesAssigned) {
				return;
			}
			if (this.waterCollider && this.foamParticle) {
				// The foam is moved to the collider's transform y plus half its world bounds
				// height. For example, y 2 with height 4 gives 4.
				this.bottom_y = this.waterCollider.gameObject.transform.position.y + this.waterCollider.bounds.size.y / 2f;
				this.foamParticle.transform.position = new Vector3 (this.foamParticle.transform.position.x, this.bottom_y, this.foamParticle.transform.position.z);
			}
			if (this.fallingParticle) {
				this.foamHeight = 5f;
				// The height runs from the falling emitter down to 2.5 units above the foam, half
				// the fixed foam height. Lifetime is that height divided by 125 by default. For
				// example, an emitter at 30 and foam at 2.5 give height 25 and a lifetime of 0.2.
				this.height = this.fallingParticle.transform.position.y - (this.foamParticle.transform.position.y + this.foamHeight / 2f);
				this.fallingParticle.startLifetime = this.height / this.fallingParticleByHeight;
			}
			for (int i = 0; i < this.waterPlanes.Length; i++) {
				if (this.waterPlanes [i]) {
					Vector3 localScale = this.waterPlanes [i].transform.localScale;
					// Each plane's y scale is set to that height and its centre is placed height/2
					// below the emitter. For a one-unit-tall mesh, the plane then spans from the
					// emitter down to the foam band.
					this.waterPlanes [i].transform.localScale = new Vector3 (localScale.x, this.height, localScale.z);
					Vector3 position = this.waterPlanes [i].transform.position;
					this.waterPlanes [i].transform.position = new Vector3 (position.x, this.fallingParticle.transform.position.y - this.height / 2f, position.z);
				}
			}
		}
		
		protected override void LayoutForCompletion (float completion)
		{
			base.LayoutForCompletion (completion);
			if (this.particlesAssigned) {
				// Rates scale linearly from the values stored at start. For example, 40 at
				// completion 0.5 gives 20, and completion 0 stops emission.
				this.fallingParticle.emissionRate = this._fallingParticleEmissionRate * completion;
				this.foamParticle.emissionRate = this._foamParticleEmissionRate * completion;
			}
			for (int i = 0; i < this.waterPlanes.Length; i++) {
				if (this.waterPlanes [i]) {
					Vector3 localScale = this.waterPlanes [i].transform.localScale;
					// Only the x scale follows completion; the y scale set by LayoutGeometry is
					// kept.
					this.waterPlanes [i].transform.localScale = new Vector3 (this.waterPlaneScales_x [i] * completion, localScale.y, localScale.z);
				}
			}
		}
	}
}
