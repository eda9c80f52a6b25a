/*
 * Copies its fog start and end distances and its shadow distance into the global render and
 * quality settings when Apply is called.
 */
using UnityEngine;
namespace Solmevex
{
	public class Camera_Environment : MonoBehaviour {
		public float fogStartDistance;
		
		public float fogEndDistance;
		
		public float shadowDistance;
		
		public void Apply ()
		{
			RenderSettings.fogStartDistance = this.fogStartDistance;
			RenderSettings.fogEndDistance = this.fogEndDistance;
			QualitySettings.shadowDistance = this.shadowDistance;
		}
	}
}
