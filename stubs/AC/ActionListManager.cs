// Stand-in for AC's ActionListManager (on the "GameEngine"-tagged object): knows the running action lists.
using System.Collections.Generic;
using UnityEngine;

namespace AC {
	public class ActionListManager : MonoBehaviour {
		public List<ActionList> activeLists = new List<ActionList>();

		public void AddToList (ActionList list) {
			if (!activeLists.Contains(list)) activeLists.Add(list);
		}

		// Ends every running list.
		public void KillAllLists () {
			activeLists.Clear();
		}
	}
}
