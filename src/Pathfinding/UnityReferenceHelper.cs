using UnityEngine;
using Pathfinding.Util;


namespace Pathfinding {
	[ExecuteInEditMode]
	public class UnityReferenceHelper : MonoBehaviour {
		/** Stores a unique ID for this object in the scene.
		 * This will always be non null due to the dependency on the Reset method which will assign a new GUID if none exists. */
		[SerializeField][HideInInspector]
		private string guid;

		public UnityReferenceHelper () {}

		public string GetGUID () {
			return guid;
		}

		public void Awake () {
			// Objects copied in the scene carry the same serialized guid, so Reset runs on load
			// too and gives a clash a new one.
			Reset();
		}

		public void Reset () {
			// Null and empty both count as unassigned.
			if (guid == null || guid == string.Empty) {
				guid = Guid.NewGuid().ToString();
				Debug.Log ("Created new GUID - "+guid);
			} else {
				// Search all other UnityReferenceHelper components and make sure they do not have the same GUID as this one
				foreach ( UnityReferenceHelper urh in FindObjectsOfType(typeof(UnityReferenceHelper)) as UnityReferenceHelper[] ) {
					if ( urh != this && guid == urh.guid ) {
						guid = Guid.NewGuid().ToString();
						Debug.Log ("Created new GUID - "+guid);
						return;
					}
				}
			}
		}
	}
}
