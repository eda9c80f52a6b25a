/*
 * Extends Actor with a crystal whose beam texture scrolls and whose glow grows as completion
 * rises. The key and keyhole renderers are hidden at start. The key rests keyOffset along one
 * chosen axis away from its start position, and returns there only at completion exactly 1.
 */
using UnityEngine;

namespace Solmevex
{
	public class Actor_Crystal : Actor {

		[System.Serializable]
		public class Crystal {
			public GameObject beam;
			public GameObject key;
			public GameObject keyhole;
			public GameObject glow;
			
			public	enum Axis { X, Y, Z }
			public	Axis	inactiveKeyOffsetAxis		= Axis.Y;
			public	float	keyOffset		= 20f;
			public	float	glowSize		= 70f;
		}
		public Crystal			crystal;
		
		private Vector3			originalKeyLocalPosition;
		private Vector3			inactiveKeyLocalPosition;
		
		protected override void	OnStart(){
			base.OnStart();
			
			if(crystal.key.renderer)
				crystal.key.renderer.enabled = false;
			if(crystal.keyhole.renderer)
				crystal.keyhole.renderer.enabled = false;
			
			originalKeyLocalPosition	= crystal.key.transform.localPosition;
			// Example: axis Y with an offset of 20 and a key at (0,5,0) gives an inactive position
			// of (0,25,0).
			inactiveKeyLocalPosition	= new Vector3(
					originalKeyLocalPosition.x +	(crystal.inactiveKeyOffsetAxis == Crystal.Axis.X ? crystal.keyOffset : 0f),
					originalKeyLocalPosition.y +	(crystal.inactiveKeyOffsetAxis == Crystal.Axis.Y ? crystal.keyOffset : 0f),
					originalKeyLocalPosition.z +	(crystal.inactiveKeyOffsetAxis == Crystal.Axis.Z ? crystal.keyOffset : 0f));
			
			// The base start lays out without calling this override, so the crystal parts are
			// placed here, once the key positions exist.
			LayoutForCompletion(activation.completion);
		}

		protected override void	LayoutForCompletion(float completion){
			base.LayoutForCompletion(completion);

			// UV texture moving effect
			crystal.beam.renderer.material.mainTextureOffset = new Vector2(0f, -(1f - completion));
			
			// At completion 0.5 with glowSize 70 the glow scale is 35 on every axis. At completion
			// 0 the beam texture offset is -1.
			crystal.glow.transform.localScale = Vector3.one * crystal.glowSize * completion;
			
			if(completion == 1f){
				crystal.key.transform.localPosition = originalKeyLocalPosition;
			}else{
				crystal.key.transform.localPosition = inactiveKeyLocalPosition;
			}
		}
		
	}
}
