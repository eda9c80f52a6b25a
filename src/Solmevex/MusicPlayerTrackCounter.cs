using UnityEngine;

namespace Solmevex {
/// <summary>
/// Shows the number of the music player's current track, counting from 1.
/// </summary>
public class MusicPlayerTrackCounter : MonoBehaviour {
	public UILabel label;

	public void SetCurrentTrackIndex (int index) {
		label.text = (index + 1).ToString();
	}
}
}
