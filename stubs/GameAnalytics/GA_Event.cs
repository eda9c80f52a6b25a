// Stand-in for the game's GameAnalytics events: records each level-end event (the loaded level's name) in
// `levelEnds` and sends nothing anywhere.
using System.Collections.Generic;
using UnityEngine;

public static class GA_Event {
	public static List<string> levelEnds = new List<string>();

	public static void SendLevelEndEvent () {
		levelEnds.Add(Application.loadedLevelName);
	}
}
