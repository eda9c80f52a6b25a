// Stand-in for AC's StateHandler (on the "PersistentEngine"-tagged object): holds the game state.
using UnityEngine;

public class StateHandler : MonoBehaviour {
	public AC.GameState gameState = AC.GameState.Normal;
}
