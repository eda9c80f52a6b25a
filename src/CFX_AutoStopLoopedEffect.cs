/*
 * Counts down effectDuration seconds from each enable, then stops the particle system and its
 * children and disables any CFX_Demo_Translate on this object.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour {

	public float			effectDuration = 2.5f;

	private float d;
	
	void OnEnable () {
		d = effectDuration;
	}
	
	void Update () {
		// Stop looping particle system
		if (d > 0f)
		{
			d -= Time.deltaTime;
			if (d <= 0f) 
			{
				particleSystem.Stop(true);
				
				CFX_Demo_Translate tr = gameObject.GetComponent<CFX_Demo_Translate>();
				if (tr != null) tr.enabled = false;
			}
		}
	}
	
}
