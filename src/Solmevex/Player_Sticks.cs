using UnityEngine;
using System.Collections.Generic;

namespace Solmevex {
/// <summary>
/// The sticks the hero is on; the last one added is the current one, and the hero's ghost rides it.
/// </summary>
public class Player_Sticks : MonoBehaviour {
	public static Player_Sticks shared {
		get {
			if (_shared == null) {
				_shared = GameObject.FindWithTag("Player_Sticks").GetComponent<Player_Sticks>();
			}
			return _shared;
		}
	}
	private static Player_Sticks _shared;
	private List<Transform> sticks = new List<Transform>();

	public Transform currentStick {
		get {
			return (sticks.Count > 0) ? sticks[sticks.Count - 1] : null;
		}
	}

	public void AddStick (Transform stick) {
		sticks.Remove(stick);
		sticks.Add(stick);
		Controls_CharacterMovement.shared.__ghostCharacterTransform__.parent = currentStick;
	}

	public void RemoveStick (Transform stick) {
		sticks.Remove(stick);
		Controls_CharacterMovement.shared.__ghostCharacterTransform__.parent = currentStick;
	}
}
}
