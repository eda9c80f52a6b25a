/*
 * When a trigger turns on, asks the shared path finder to route the player to the target's
 * position.
 */
using UnityEngine;
namespace Solmevex
{
	public class Actor_PlayerMove : Internal_Actor {
		public Transform target;
		
		public override void OnTriggerChange (Internal_Trigger trigger)
		{
			base.OnTriggerChange (trigger);
			if (trigger.triggering.isOn) {
				Controls_PathFinding.shared.FindPathToPosition (this.target.position);
			}
		}
	}
}
