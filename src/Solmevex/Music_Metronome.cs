using UnityEngine;

namespace Solmevex {
/// <summary>
/// Keeps musical time on the DSP clock from the moment it starts: one beat is two eighths and one
/// bar is beatCycle beats. Once started it drives the scene's Trigger_Metronomes eighth by eighth.
/// </summary>
public class Music_Metronome : MonoBehaviour {

	public enum MusicSegment { Bar, Beat, Eighth }

	public float beatsPerMinute = 120;
	public int beatCycle = 4;
	public int loopCycle = 4;
	// Off for a metronome that waits for StartMetronomeIfNeeded (the DSP sequencer's).
	public bool startOnStart = true;

	public bool isStarted { get; private set; }
	public double startedDspTime { get; private set; }
	public double beatDuration { get { return 60.0 / beatsPerMinute; } }
	public double loopDuration { get { return beatDuration * beatCycle * loopCycle; } }

	Trigger_Metronome[] triggers;
	int eighth = -1;

	void Start () {
		if (startOnStart) StartMetronomeIfNeeded();
	}

	public void StartMetronomeIfNeeded () {
		if (isStarted) return;
		isStarted = true;
		startedDspTime = AudioSettings.dspTime;
		triggers = FindObjectsOfType(typeof(Trigger_Metronome)) as Trigger_Metronome[];
		foreach (var trigger in triggers) trigger.Setup(beatCycle);
	}

	void Update () {
		if (!isStarted) return;
		int currentEighth = (int)System.Math.Floor((AudioSettings.dspTime - startedDspTime) / durationForMusicSegment(MusicSegment.Eighth, 1));
		while (eighth < currentEighth) {
			eighth++;
			foreach (var trigger in triggers) trigger.ToggleIfNeeded(eighth);
		}
	}

	public int CurrentBeat () {
		if (!isStarted) return 0;
		return (int)System.Math.Floor((AudioSettings.dspTime - startedDspTime) / beatDuration);
	}

	public double durationForMusicSegment (MusicSegment segment, int count) {
		if (segment == MusicSegment.Bar) return count * beatDuration * beatCycle;
		if (segment == MusicSegment.Beat) return count * beatDuration;
		return count * beatDuration / 2;
	}

	public double NextMusicSegmentDspTime (MusicSegment segment) {
		double duration = durationForMusicSegment(segment, 1);
		double passed = System.Math.Floor((AudioSettings.dspTime - startedDspTime) / duration);
		return startedDspTime + (passed + 1) * duration;
	}
}
}
