using UnityEngine;

namespace Solmevex {
/// <summary>
/// Scene indices of the game's build and the load of a scene once the screen is faded out.
/// </summary>
public static class LevelManager {
	// Scene 0 measures the quality level and then loads the main menu; the levels follow it.
	public const int MENU = 1;
	public static int LEVEL_COUNT { get { return Application.levelCount - (MENU + 1); } }

	public static void LoadLevelWithLoadingScreen (int sceneIndex) {
		Application.LoadLevel(sceneIndex);
	}
}
}
