/*
 * From Start onward, writes a randomly jittered scale into the glow material's _Scale float about
 * thirty times a second.
 */
using UnityEngine;
using System.Collections;

namespace Solmevex
{
	public class Glow_Flicker : MonoBehaviour {
		public Material          glowMaterial;
		public float             scale = 1;
		public float             randomRange = 0.1f;

		private void Start () {
			StartCoroutine ("AnimationCoroutine");
		}

		private IEnumerator AnimationCoroutine () {
			while (true) {
				AnimationFrame();
				yield return new WaitForSeconds (1f / 30f);
			}
		}

		private void AnimationFrame () {
			// The offset spans plus or minus randomRange/2, so scale 1 with range 0.1 gives values
			// from 0.95 to 1.05.
			float randomizedScale = scale + Random.Range(-1f, 1f) * randomRange / 2;
			glowMaterial.SetFloat("_Scale", randomizedScale);
		}
	}
}
