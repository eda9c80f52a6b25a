using UnityEngine;

namespace Solmevex {
/// <summary>
/// Shows the music player's play button or its pause button.
/// </summary>
public class MusicPlayerPlayPauseButton : MonoBehaviour {
	public GameObject playButton;
	public GameObject pauseButton;

	public void SetPlayButtonActive () {
		playButton.SetActive(true);
		pauseButton.SetActive(false);
	}

	public void SetPauseButtonActive () {
		playButton.SetActive(false);
		pauseButton.SetActive(true);
	}
}
}
