using UnityEngine;

/// <summary>
/// Plays sound effects through this object's AudioSource.
/// </summary>
public class AudioManager : MonoBehaviour {
	public static AudioManager audioManager;

	void Awake () {
		audioManager = this;
	}

	/// <summary>
	/// Plays one clip picked at random and returns its index, or -1 when the pool is empty.
	/// </summary>
	public int PlaySoundRandomFromPool (AudioClip[] clips, float volume) {
		if (clips.Length == 0) return -1;
		int index = Random.Range(0, clips.Length);
		audio.PlayOneShot(clips[index], volume);
		return index;
	}
}
