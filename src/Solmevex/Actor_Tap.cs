/*
 * When a trigger turns on, simulates a touch at the target's position and facing, passing the run
 * flag along.
 */
using UnityEngine;
namespace Solmevex
{
	public class Actor_Tap : Internal_Actor {
		public Transform target;
		
		public bool run;
		
		public override void OnTriggerChange (Internal_Trigger trigger)
		{
			base.OnTriggerChange (trigger);
			if (trigger.triggering.isOn) {
				Controls_PathFinding.shared.ProcessTouch (this.target.position, this.target.forward, this.run);
			}
		}
	}
}
