// Stand-in for NGUI's UIButton: runs its onClick list when it gets the OnClick message (which NGUI sends with
// SendMessage to the object under the touch), unless the component is disabled.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour {
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick () {
		if (enabled) EventDelegate.Execute(onClick);
	}
}
