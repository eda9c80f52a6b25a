// Stand-in for NGUI's EventDelegate: a callback kept in a list (such as UIButton.onClick) and run with the list.
using System.Collections.Generic;

public class EventDelegate {
	public delegate void Callback ();
	Callback callback;

	public EventDelegate (Callback call) {
		callback = call;
	}

	public static void Add (List<EventDelegate> list, Callback callback) {
		list.Add(new EventDelegate(callback));
	}

	public static void Execute (List<EventDelegate> list) {
		for (int i = 0; i < list.Count; i++) list[i].callback();
	}
}
