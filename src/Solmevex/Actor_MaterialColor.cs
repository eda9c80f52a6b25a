/*
 * Tints one material between an inactive and an active color according to the actor's completion,
 * and applies the current completion once at start so the material matches from the first frame.
 */
using System;
using UnityEngine;
namespace Solmevex
{
	public class Actor_MaterialColor : Actor {
		[Serializable]
		public class MaterialColor {
			public Material material;
			
			public Color inactiveColor;
			
			public Color activeColor;
			
			public string colorParameter = "_Color";
		}
		
		public Actor_MaterialColor.MaterialColor materialColor;
		
		protected override void OnStart ()
		{
			base.OnStart ();
			this.LayoutForCompletion (base.activation.completion);
		}
		
		protected override void LayoutForCompletion (float completion)
		{
			// Color.Lerp clamps completion to 0..1, so 0.25 lands a quarter of the way toward
			// activeColor.
			this.materialColor.material.SetVector (this.materialColor.colorParameter, Color.Lerp (this.materialColor.inactiveColor, this.materialColor.activeColor, completion));
		}
	}
}
