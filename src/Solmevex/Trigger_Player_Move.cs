/*
 * A collider trigger that, on each matching entry, runs the base enter handling and then copies
 * its waypoint positions into an array in list order.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Solmevex {
public class Trigger_Player_Move : Trigger {
	
	public List<Transform> waypoints = new List<Transform>();
	
	
	protected override void OnSelect() {
		collisionMasking.layerMask = LayerMask.NameToLayer("Everything");
		collisionMasking.tag = "PlayerFoot";
	}
	
	protected override void OnMaskedTriggerEnter(Collider collider) {
		base.OnMaskedTriggerEnter (collider);
		
		Vector3[] positions = new Vector3[waypoints.Count];
		foreach (Transform waypoint in waypoints) {
			positions[waypoints.IndexOf(waypoint)] = waypoint.position;
		}
	}
}
}
