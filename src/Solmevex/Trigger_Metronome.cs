/*
 * Toggles its trigger on a repeating musical cycle. Setup stores the beats per bar, and each
 * ToggleIfNeeded converts the cycle and the delay into eighths. On every matching eighth it fires
 * the opposite of the current state.
 */
using UnityEngine;

namespace Solmevex {
public class Trigger_Metronome : Internal_Trigger {
	
	public Music_Metronome.MusicSegment segment;
	public int count;
	
	public Music_Metronome.MusicSegment delaySegment;
	public int delayCount;

	int beatCycle;
	int eighthCycle;
	int eighthOffset;

	public void Setup(int beatCycle_) {
		beatCycle = beatCycle_;
		
		CountEighthCycle ();
	}

	void CountEighthCycle () {
		// triggered cycle
		if (segment == Music_Metronome.MusicSegment.Bar) {
			// Example: a count of 2 bars with beatCycle 4 gives 2*2*4 = 16 eighths.
			eighthCycle = count * 2 * beatCycle;
		}
		if (segment == Music_Metronome.MusicSegment.Beat) {
			eighthCycle = count * 2;
		}
		if (segment == Music_Metronome.MusicSegment.Eighth) {
			eighthCycle = count;
		}
		// phase
		if (delaySegment == Music_Metronome.MusicSegment.Bar) {
			eighthOffset = delayCount * 2 * beatCycle;
		}
		if (delaySegment == Music_Metronome.MusicSegment.Beat) {
			eighthOffset = delayCount * 2;
		}
		if (delaySegment == Music_Metronome.MusicSegment.Eighth) {
			eighthOffset = delayCount;
		}
	}

	public void ToggleIfNeeded (int currentEighth) {
		CountEighthCycle ();
		
		// Nothing happens before the delay has passed. Example: with offset 4 and cycle 16, it
		// toggles at eighths 4, 20, 36 and so on.
		int offsetedEighth = currentEighth - eighthOffset;
		if (offsetedEighth < 0)
			return;

		// A count of 0 makes eighthCycle 0: no cycle, so the trigger never toggles.
		bool shouldToggle = (eighthCycle != 0 && offsetedEighth % eighthCycle == 0) ? true : false;
		if (shouldToggle) {
			if (triggering.isOn) {
				DoOffAction ();
			} else {
				DoOnAction ();
			}
		}
	}

}
}
