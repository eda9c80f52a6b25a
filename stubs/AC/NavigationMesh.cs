// Stand-in for AC's NavigationMesh: TurnOn and TurnOff switch its collider on and off.
using UnityEngine;

namespace AC {
	public class NavigationMesh : MonoBehaviour {
		public void TurnOn () {
			collider.enabled = true;
		}

		public void TurnOff () {
			collider.enabled = false;
		}
	}
}
