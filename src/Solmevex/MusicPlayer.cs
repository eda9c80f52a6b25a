/*
 * Plays a looping playlist of titled clips through one AudioSource. Previous, next and play/pause
 * keep the title label, track counter and play/pause button in sync. isPlaying is the player's own
 * intent, which Update compares with the source so that a finished track moves on to the next one.
 */
using System;
using UnityEngine;

namespace Solmevex {
public class MusicPlayer : MonoBehaviour {
    public Track[] tracks;
    public UILabel trackTitleLabel;
    public MusicPlayerPlayPauseButton playPauseButton;
    public MusicPlayerTrackCounter trackCounter;
    public AudioSource audioSource;

    bool isPlaying;
	int currentTrackIndex;

    public void PreviousTrack() {
        currentTrackIndex --;
        // Wraps around, so stepping back from index 0 goes to the last track.
        if (currentTrackIndex < 0) {
            currentTrackIndex = tracks.Length-1;
        }

        LoadCurrentTrack();
    }

    public void PlayPause() {
		if (!isPlaying) {
            PlayResumeCurrentTrack();
			isPlaying = true;
			playPauseButton.SetPauseButtonActive();
		} else {
            PauseCurrentTrack();
			isPlaying = false;
			playPauseButton.SetPlayButtonActive();
        }
    }

    public void NextTrack() {
        currentTrackIndex ++;
        if (currentTrackIndex >= tracks.Length) {
            currentTrackIndex = 0;
        }

        LoadCurrentTrack();
    }

    void LoadCurrentTrack() {
        trackTitleLabel.text = tracks[currentTrackIndex].title;
        trackCounter.SetCurrentTrackIndex(currentTrackIndex);

        if (isPlaying) {
            PlayResumeCurrentTrack();
        }
    }

    void PlayResumeCurrentTrack() {
        if (audioSource.clip != tracks[currentTrackIndex].audioClip) {
            audioSource.clip = tracks[currentTrackIndex].audioClip;
        }

        audioSource.Play();
    }

    void PauseCurrentTrack() {
        audioSource.Pause();
    }

    void Start() {
        playPauseButton.SetPlayButtonActive();
		trackCounter.SetCurrentTrackIndex(currentTrackIndex);
		trackTitleLabel.text = tracks[currentTrackIndex].title;
    }

    void Update() {
        // The player means to play but the source has stopped on its own, so the track has ended
        // and playback advances. After the last track, NextTrack wraps to 0.
        if (isPlaying && !audioSource.isPlaying) {
            NextTrack();
        }
    }

	[Serializable]
	public class Track {
		public string title;
		public AudioClip audioClip;
	}
}
}
