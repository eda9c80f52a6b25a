using UnityEngine;

namespace Solmevex {
/// <summary>
/// A platform of the point graph; playerStick is what the hero stands on and is carried by there.
/// </summary>
public class Puzzles_Platform : MonoBehaviour {
	public Transform playerStick;
}
}
