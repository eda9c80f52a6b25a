/*
 * Drives the intensity of each listed light from the actor's completion, fading between that
 * light's minimum and maximum.
 */
using System;
using UnityEngine;
namespace Solmevex
{
	public class Actor_Light : Actor {
		[Serializable]
		public class LightModifications {
			public Light light;
			
			public float minIntensity;
			
			public float maxIntensity = 8;
		}
		
		public Actor_Light.LightModifications[] lights;
		
		protected override void LayoutForCompletion (float completion)
		{
			base.LayoutForCompletion (completion);
			foreach (Actor_Light.LightModifications mod in lights)
			{
				// Mathf.Lerp clamps completion to 0..1. For example, 0.5 with min 0 and max 8
				// gives 4.
				mod.light.intensity = Mathf.Lerp (mod.minIntensity, mod.maxIntensity, completion);
			}
		}
	}
}
