// Stand-in for AC's ActionList: Interact starts it, and the ActionListManager on the "GameEngine"-tagged
// object then knows it as running until the lists are killed.
using UnityEngine;

namespace AC {
	public class ActionList : MonoBehaviour {
		public void Interact () {
			GameObject.FindWithTag("GameEngine").GetComponent<ActionListManager>().AddToList(this);
		}
	}
}
