/*
 * Sequencer puzzles are checked by tapping buttons under a line, letting time run, and reading
 * which buttons, indicator lights and solution actor are on. Setup adds the camera, the tagged
 * click sound and the door actor. Button parents a sounding cube to the line, and Lights gives an
 * indicator a row of inactive child lights. The plain sequencer keeps its own BPM, while the DSP
 * variant takes its timing from a Music_Metronome. The lines, and the plain test's indicator, are
 * parented under their sequencer.
 */
using Solmevex;
using UnityEngine;
using Xunit;

public class SequencerTests {
	// A tappable button with its own clip under the line.
	static GameObject Button (Component line, float x) {
		var b = Play.Cube("Button", new Vector3(x, 0, 0), Vector3.one);
		b.transform.parent = line.transform;
		ActorTests.Sound(b, .5f);
		return b;
	}

	// The camera, the click sound and the solution actor.
	static Actor Setup () {
		Play.TopCamera();
		ActorTests.Sound(new GameObject("Click")).tag = "ButtonSound";
		return ActorTests.Act<Actor>(new GameObject("Door"));
	}

	static GameObject[] Lights (Component indicator, int count) {
		var lights = new GameObject[count];
		for (int i = 0; i < count; i++) {
			(lights[i] = new GameObject("Light")).transform.parent = indicator.transform;
			lights[i].SetActive(false);
		}
		return lights;
	}

	/// <summary>
	/// At 120 BPM each of the two steps lasts half a second. The hits are {true, false}, so tapping
	/// b0 at step 0 matches, and b0 shows its active object with the hit marker on. After 0.5 s the
	/// door is on, light 1 is lit and the hit marker is off. After another 0.5 s b0 plays its clip
	/// and shows its playing object. A tap on b1 after that leaves it off.
	/// </summary>
	[Fact]
	public void SequencerPlaysAndSolvesALine () {
		SequencerLine l = null; SequencerButton b0 = null, b1 = null; Actor d = null; GameObject[] i = null;
		Play.Scene(() => {
			d = Setup();
			l = new GameObject("Line").AddComponent<SequencerLine>();
			l.hits = new[] { true, false };
			l.hitObject = new GameObject("Hit").AddComponent<MeshRenderer>();
			l.solutionActor = d;
			l.activation.isActive = true;
			b0 = Button(l, 0).AddComponent<SequencerButton>();
			b1 = Button(l, 2).AddComponent<SequencerButton>();
			foreach (var b in new[] { b0, b1 }) {
				b.activeObject = new GameObject("Active");
				(b.onPlayObject = new GameObject("Playing")).SetActive(false);
			}
			var ind = ActorTests.Act<SequencerIndicator>(new GameObject("Indicator"));
			ind.activation.isActive = true;
			i = Lights(ind, 2);
			var s = Play.Add<Sequencer>();
			s.BPM = 120;
			s.stepCount = 2;
			l.transform.parent = ind.transform.parent = s.transform;
		});
		Host.Tap(Play.Screen(b0.transform.position));
		Assert.True(b0.activeObject.activeSelf && l.hitObject.enabled);
		Host.Seconds(.5f);
		Assert.True(d.activation.isActive);
		Assert.True(i[1].activeSelf && !i[0].activeSelf && !l.hitObject.enabled);
		Host.Seconds(.5f);
		Assert.True(b0.audio.isPlaying && b0.onPlayObject.activeSelf);
		Host.Tap(Play.Screen(b1.transform.position));
		Assert.False(b1.isOn);
	}

	/// <summary>
	/// At 480 beats per minute a beat lasts 0.125 s. The loop leaves `b` holding the second button,
	/// at step 1, which is the step the hits {false, true} require. Tapping it marks it and lights
	/// light 0, without sound. 0.25 s later it plays, the door is solved, light 1 is lit and the
	/// debug text reads "1". Its audio also reports playing after two more seconds.
	/// </summary>
	[Fact]
	public void DspSequencerSchedulesOnTheMetronome () {
		DSPSequencerButton b = null; Actor d = null; GameObject[] i = null; TextMesh text = null;
		Play.Scene(() => {
			var m = Play.Add<Music_Metronome>("Metronome");
			m.tag = "Metronome";
			m.startOnStart = false;
			m.beatsPerMinute = 480;
			d = Setup();
			var l = new GameObject("Line").AddComponent<DSPSequencerLine>();
			l.hits = new[] { false, true };
			l.hitObject = new GameObject("Hit").AddComponent<MeshRenderer>();
			l.solutionActor = d;
			l.activation.isActive = true;
			foreach (var x in new[] { 0, 2 }) {
				b = Button(l, x).AddComponent<DSPSequencerButton>();
				b.step = x / 2;
				b.activeObject = new GameObject("Active");
				(b.onPlayObject = new GameObject("Playing")).SetActive(false);
			}
			var s = Play.Add<DSPSequencer>();
			s.sequencerMetronome = m;
			l.transform.parent = s.transform;
			var ind = ActorTests.Act<DSPSequencerIndicator>(new GameObject("Indicator"));
			ind.activation.isActive = true;
			ind.debug.stepTextMesh = text = ind.gameObject.AddComponent<TextMesh>();
			i = Lights(ind, 8);
		});
		Host.Tap(Play.Screen(b.transform.position));
		Assert.True(b.activeObject.activeSelf && i[0].activeSelf);
		Assert.False(b.audio.isPlaying);
		Host.Seconds(.25f);
		Assert.True(b.audio.isPlaying && b.onPlayObject.activeSelf);
		Assert.True(d.activation.isActive);
		Assert.True(i[1].activeSelf && !i[0].activeSelf);
		Assert.Equal("1", text.text);
		Host.Seconds(2);
		Assert.True(b.audio.isPlaying);
	}
}
