/*
 * Scene tests for actors and their triggers: each test builds objects inside Play.Scene, then
 * moves hero cubes onto or off trigger plates and lets frames or seconds pass before checking
 * activation, completion, poses, colours, sounds and state objects. Plates sit at x 0 and 10, and
 * heroes start at x 100 or -100, so a unit hero overlaps a plate only after being moved to that
 * plate's x. Plate, Act and Sound are internal, so other code in the assembly can call them too.
 */
using Solmevex;
using UnityEngine;
using Xunit;
using Action = Solmevex.Internal_Trigger.Triggering.Action;
using Seg = Solmevex.Music_Metronome.MusicSegment;

public class ActorTests {
	/// <summary>
	/// Adds trigger component T to a unit cube at (x,0,0), makes its collider a trigger and sets
	/// the mask to ~0 so objects on every layer pass; tests narrow the mask or tag afterwards where
	/// needed.
	/// </summary>
	internal static T Plate<T> (float x) where T : Trigger {
		var t = Play.Cube("Plate", new Vector3(x, 0, 0), Vector3.one).AddComponent<T>();
		t.collider.isTrigger = true;
		t.collisionMasking.layerMask = ~0;
		return t;
	}

	/// <summary>
	/// Points the actor's visuals at its own object and stores the given triggers; with none
	/// passed, params yields an empty array, used for actors driven by links or by setting
	/// completion directly.
	/// </summary>
	internal static T Act<T> (GameObject go, params Internal_Trigger[] triggers) where T : Actor {
		var a = go.AddComponent<T>();
		a.visuals.visualObject = go;
		a.activation.triggers = triggers;
		return a;
	}

	/// <summary>
	/// Length is seconds × 1000 samples at 1000 Hz mono, so the clip lasts exactly seconds; the
	/// default gives 1000 samples, still playing half a second after it starts.
	/// </summary>
	internal static AudioSource Sound (GameObject go, float seconds = 1) {
		var s = go.AddComponent<AudioSource>();
		s.clip = AudioClip.Create("Clip", (int)(seconds * 1000), 1, 1000, false, false);
		return s;
	}

	/// <summary>
	/// An x of 100 keeps the unit hero clear of plates at 0 and 10 until Move puts it on one.
	/// </summary>
	static GameObject Hero (float x = 100) { return Play.Cube("Hero", new Vector3(x, 0, 0), Vector3.one); }

	// Moves a collider to x and lets half a second pass.
	static void Move (GameObject go, float x) {
		go.transform.position = new Vector3(x, 0, 0);
		Host.Seconds(.5f);
	}

	[Fact]
	public void MasksAndLastExit () {
		Actor a = null; var o = new GameObject[4];
		Play.Scene(() => {
			var t = Plate<Trigger>(0);
			t.collisionMasking.layerMask = 1 << 8;
			t.collisionMasking.tag = "Player";
			a = Act<Actor>(new GameObject("Door"), t);
			// o[0] is on layer 0, outside the mask 1 << 8, and o[1] is untagged, so neither
			// counts; o[2] and o[3] pass both checks.
			for (int i = 0; i < 4; i++) {
				o[i] = Hero();
				o[i].layer = i == 0 ? 0 : 8;
				o[i].tag = i == 1 ? "Untagged" : "Player";
			}
		});
		// o[0] and o[2] are placed without waiting; the following Move lets the half second pass
		// for both placements.
		o[0].transform.position = Vector3.zero;
		Move(o[1], 0);
		Assert.False(a.activation.isActive);
		o[2].transform.position = Vector3.zero;
		Move(o[3], 0);
		Assert.True(a.activation.isActive);
		// The actor stays on while o[3] still stands on the plate and goes off only when the last
		// qualifying object leaves.
		Move(o[2], 100);
		Assert.True(a.activation.isActive);
		Move(o[3], 100);
		Assert.False(a.activation.isActive);
	}

	[Fact]
	public void ToggleNothingAndOneTime () {
		Actor a = null, b = null; Trigger t = null; GameObject h = null;
		Play.Scene(() => {
			t = Plate<Trigger>(0);
			// Entering toggles the actor and leaving does nothing, so the second entry turns it
			// off; the test expects it to stay on after the trigger itself reports off.
			t.triggering.onAction = Action.Toggle;
			t.triggering.offAction = Action.Nothing;
			a = Act<Actor>(new GameObject("A"), t);
			a.activation.aggregateTriggerStates = false;
			var once = Plate<Trigger>(10);
			once.triggering.isOneTime = true;
			b = Act<Actor>(new GameObject("B"), once);
			h = Hero();
		});
		Move(h, 0);
		Assert.True(a.activation.isActive);
		Move(h, 100);
		Assert.True(a.activation.isActive);
		Assert.False(t.triggering.isOn);
		Move(h, 0);
		Assert.False(a.activation.isActive);
		// The one-time plate keeps B on after the hero steps off it.
		Move(h, 10);
		Move(h, 100);
		Assert.True(b.activation.isActive);
	}

	[Fact]
	public void AndOrAggregation () {
		Actor and = null, or = null; GameObject h = null, k = null;
		Play.Scene(() => {
			Trigger p = Plate<Trigger>(0), q = Plate<Trigger>(10);
			and = Act<Actor>(new GameObject("And"), p, q);
			or = Act<Actor>(new GameObject("Or"), p, q);
			or.activation.aggregationType = Internal_Actor.Activation.AggregationType.Or;
			h = Hero(); k = Hero(-100);
		});
		// With the hero on p only, the And actor stays off while the Or actor is on; both are on
		// once k stands on q.
		Move(h, 0);
		Assert.False(and.activation.isActive);
		Assert.True(or.activation.isActive);
		Move(k, 10);
		Assert.True(and.activation.isActive);
		Assert.True(or.activation.isActive);
	}

	[Fact]
	public void FinishedAnimationReplaysEnter () {
		Actor d = null; GameObject h = null, k = null;
		Play.Scene(() => {
			var p = Plate<Trigger>(0);
			var pa = Act<Actor>(p.gameObject, Plate<Trigger>(10));
			// A zero activationTranslation keeps plate p in place when its own actor activates, so
			// its bounds still overlap the hero.
			pa.visuals.activationTranslation = Vector3.zero;
			d = Act<Actor>(new GameObject("Door"), p);
			h = Hero(); k = Hero(-100);
		});
		// The hero steps on p while p's actor is off and the door stays off; once k activates p's
		// actor, the door turns on without the hero moving again.
		Move(h, 0);
		Assert.False(d.activation.isActive);
		Move(k, 10);
		Assert.True(d.activation.isActive);
	}

	[Fact]
	public void ActorTransitionsOnTheDspClock () {
		Actor a = null, c = null, bell = null; GameObject h = null, on = null, off = null, bulb = null;
		Play.Scene(() => {
			var t = Plate<Trigger>(0);
			a = Act<Actor>(Play.Cube("Door", new Vector3(0, 0, 5), Vector3.one), t);
			a.timing.delay = 1;
			a.timing.duration = 1;
			a.visuals.activationRotation = new Vector3(0, 90, 0);
			a.visuals.activationScale = Vector3.one;
			a.visuals.blendMainColor = true;
			a.visuals.inactivatedMaterial = new Material((Shader)null) { name = "Off", color = Color.red };
			a.visuals.activatedMaterial = new Material((Shader)null) { name = "On", color = Color.blue };
			a.stateObjects.activeObjects = new[] { on = new GameObject("Lit") };
			a.stateObjects.inactiveObjects = new[] { off = new GameObject("Dark") };
			a.sounds.onSound = Sound(a.gameObject);
			a.sounds.offSound = Sound(a.gameObject);
			c = Act<Actor>(new GameObject("Crate"), t);
			c.visuals.visualObject = null;
			c.gameObject.AddComponent<Rigidbody>().isKinematic = true;
			c.activation.activationTurnsOnRigidbody = true;
			c.sounds.onSound = Sound(c.gameObject);
			bell = Act<Actor>(new GameObject("Bell"), t);
			bell.timing.duration = 0;
			var lamp = Act<Actor>(new GameObject("Lamp"), t);
			lamp.visuals.visualObject = bulb = Play.Cube("Bulb", new Vector3(0, 0, -50), Vector3.one);
			lamp.visuals.blendMainColor = true;
			// The lamp copies the door's timing and materials but blends its Bulb cube, so the
			// bulb's colour is expected to track the door's.
			lamp.timing = a.timing;
			lamp.visuals.inactivatedMaterial = a.visuals.inactivatedMaterial;
			lamp.visuals.activatedMaterial = a.visuals.activatedMaterial;
			h = Hero();
		});
		// No delay is set on the crate, so its on sound starting marks the start of the
		// transitions; by then the zero-duration bell is already complete.
		h.transform.position = Vector3.zero;
		while (!c.sounds.onSound.isPlaying) Host.Frame();
		Assert.Equal(1f, bell.activation.completion);
		// The audio clock moves per buffer, not per frame: the on sound still starts only once.
		Host.Frames(3);
		Assert.Equal(3 * Host.frameTime, c.sounds.onSound.time, 4);
		// About 0.42 s in, the state objects and the crate's rigidbody have switched, but the
		// door's 1 s delay has not run out, so it is unmoved and its on sound silent.
		Host.Seconds(.42f);
		Assert.True(on.activeSelf && !off.activeSelf);
		Assert.False(c.rigidbody.isKinematic);
		Assert.Equal(new Vector3(0, 0, 5), a.transform.position);
		Assert.False(a.sounds.onSound.isPlaying);
		Host.Seconds(1);
		// Roughly 1.42 s in, the door's y and the blue channel of both its material and the bulb's
		// lie between .15 and .3 of the way to their end values.
		Assert.InRange(a.transform.position.y, .15f, .3f);
		Assert.InRange(a.renderer.material.color.b, .15f, .3f);
		Assert.InRange(bulb.renderer.material.color.b, .15f, .3f);
		Assert.True(a.sounds.onSound.isPlaying);
		Host.Seconds(1);
		// After the full transition the door has risen one unit, grown from scale 1 to 2 and
		// turned 90 degrees, and shows the On material instance in pure blue.
		Assert.Equal(new Vector3(0, 1, 5), a.transform.position);
		Assert.Equal(new Vector3(2, 2, 2), a.transform.localScale);
		Assert.InRange(a.transform.eulerAngles.y, 89.9f, 90.1f);
		Assert.StartsWith("On", a.renderer.material.name);
		Assert.Equal(Color.blue, a.renderer.material.color);
		Assert.Equal(1f, c.transform.position.y);
		// Leaving runs the same delay in reverse: the off sound and state objects have switched
		// 1.5 s after the step, and the door is back at rest in red after 2.5 s.
		Move(h, 100);
		Host.Seconds(1);
		Assert.True(a.sounds.offSound.isPlaying);
		Assert.True(off.activeSelf && !on.activeSelf);
		Host.Seconds(1);
		Assert.Equal(new Vector3(0, 0, 5), a.transform.position);
		Assert.Equal(Color.red, a.renderer.material.color);
	}

	[Fact]
	public void SuspendedNavigationResumesAfterTheTransition () {
		GameObject h = null, touches = null; Controls_PathFinding pf = null;
		Play.Scene(() => {
			var hero = new GameObject("Solmevex");
			hero.AddComponent<Animator>();
			Host.AddResource("Controls_CharacterMovement/Solmevex (Character)", hero);
			var cm = Play.Add<Controls_CharacterMovement>();
			cm.tag = "Controls_CharacterMovement";
			cm.ghostCharacter = new GameObject("Ghost");
			new GameObject("Casette").tag = "Casette";
			Play.Add<StateHandler>().tag = "PersistentEngine";
			Play.Add<AC.ActionListManager>().tag = "GameEngine";
			(pf = Play.Add<Controls_PathFinding>()).tag = "Controls_PathFinding";
			(touches = Play.Add<Controls_Touches>().gameObject).tag = "Controls_Touches";
			var t = Plate<Trigger>(0);
			t.triggering.suspendNavigation = true;
			var a = Act<Actor>(new GameObject("Door"), t);
			a.timing.duration = 1;
			a.activation.resumeNavigation = true;
			h = Hero();
		});
		// Half a second after the step, touch input is off and path finding disabled; 1.1 s after
		// it, with the door's 1 s transition over, both are back.
		Move(h, 0);
		Assert.False(touches.activeSelf || pf.enabled);
		Host.Seconds(.6f);
		Assert.True(touches.activeSelf && pf.enabled);
	}

	[Fact]
	public void MusicalTimingWaitsForTheBar () {
		Actor a = null; GameObject h = null;
		Play.Scene(() => {
			Play.Add<Music_Metronome>().tag = "Metronome";
			a = Act<Actor>(new GameObject("Door"), Plate<Trigger>(0));
			a.timing.musical.musicalTiming = true;
			a.timing.musical.alignStart = Seg.Bar;
			a.timing.musical.durationCount = 2;
			a.timing.easingType = EPPZEasing.EasingType.Linear;
			h = Hero();
		});
		// Completion stays 0 for 1.8 s after the step, is near .5 at 2.5 s and reaches 1 by 3.1 s:
		// the start waits for a bar, then the two-count transition runs linearly.
		Move(h, 0);
		Host.Seconds(1.3f);
		Assert.Equal(0, a.activation.completion);
		Host.Seconds(.7f);
		Assert.InRange(a.activation.completion, .4f, .6f);
		Host.Seconds(.6f);
		Assert.Equal(1, a.activation.completion);
	}

	[Fact]
	public void PushAndToggleSwitches () {
		Trigger_Push p = null; Actor d = null; GameObject h = null, btn = null, pr = null, ac = null;
		Play.Scene(() => {
			p = Plate<Trigger_Push>(0);
			p.visuals.visualObject = btn = new GameObject("Button");
			p.stateObjects.pressedObjects = new[] { pr = new GameObject("Pressed") };
			p.stateObjects.activeObjects = new[] { ac = new GameObject("Active") };
			p.audio.onAudioSource = Sound(btn);
			d = Act<Actor>(new GameObject("Door"), Plate<Trigger_Toggle>(10));
			h = Hero();
		});
		// Standing on the push plate shows its pressed objects and lowers the button half a unit;
		// stepping off shows the active objects and puts it back at the origin.
		Move(h, 0);
		Assert.True(pr.activeSelf && !ac.activeSelf);
		Assert.Equal(new Vector3(0, -.5f, 0), btn.transform.position);
		Assert.False(p.audio.onAudioSource.isPlaying);
		Move(h, 100);
		Assert.True(ac.activeSelf && !pr.activeSelf);
		Assert.Equal(Vector3.zero, btn.transform.position);
		// The toggle plate flips the door on each press: on after this visit, off after the next
		// one.
		Move(h, 10);
		Move(h, 100);
		Assert.True(d.activation.isActive);
		Move(h, 0);
		Assert.True(p.audio.onAudioSource.isPlaying);
		Move(h, 10);
		Assert.False(d.activation.isActive);
	}

	[Fact]
	public void DeadAndInactiveSwitches () {
		Actor d = null; GameObject h = null, dead = null, idle = null;
		Play.Scene(() => {
			var once = Plate<Trigger_Push>(0);
			once.triggering.isOneTime = true;
			once.stateObjects.deadObjects = new[] { dead = new GameObject("Dead") };
			var off = Plate<Trigger_Push>(10);
			off.stateObjects.inactiveObjects = new[] { idle = new GameObject("Idle") };
			idle.SetActive(false);
			// The plate at 10 carries an Actor with no triggers; after one frame its inactive
			// objects show while the one-time plate's dead objects stay hidden.
			Act<Actor>(off.gameObject);
			d = Act<Actor>(new GameObject("Door"), once, off);
			d.activation.aggregationType = Internal_Actor.Activation.AggregationType.Or;
			h = Hero();
		});
		Host.Frame();
		Assert.True(idle.activeSelf && !dead.activeSelf);
		// Stepping on the plate at 10 leaves the door off even with Or aggregation; using the
		// one-time plate once leaves it dead and the door on.
		Move(h, 10);
		Assert.False(d.activation.isActive);
		Move(h, 0);
		Move(h, 100);
		Assert.True(dead.activeSelf && d.activation.isActive);
	}

	[Fact]
	public void LinkRelaysActivationAlsoAtStart () {
		Actor d = null, g1 = null, g2 = null, knob = null, lamp = null; GameObject h = null;
		Play.Scene(() => {
			var k = new GameObject("Knob");
			k.AddComponent<Trigger_Link>().triggering.turnOffWhenInactive = true;
			knob = Act<Actor>(k);
			knob.activation.type = Internal_Actor.Activation.ActorType.CompletionDriven;
			lamp = Act<Actor>(new GameObject("Lamp"), k.GetComponent<Trigger_Link>());
			var go = new GameObject("Source");
			var l = go.AddComponent<Trigger_Link>();
			l.triggering.turnOffWhenInactive = true;
			d = Act<Actor>(new GameObject("Door"), l);
			Act<Actor>(go, Plate<Trigger>(0));
			g1 = Act<Actor>(new GameObject("G1"));
			g2 = Act<Actor>(new GameObject("G2"));
			g1.tag = g2.tag = "Group";
			var lit = new GameObject("Lit");
			lit.AddComponent<Trigger_Link_Group>().groupTag = "Group";
			var s = Act<Actor>(lit);
			s.activation.completion = 1;
			s.activation.isActive = true;
			h = Hero();
		});
		// After one frame the group link already passes Lit's starting active state to both Group
		// actors, while the door waits for its source actor.
		Host.Frame();
		Assert.True(g1.activation.isActive && g2.activation.isActive);
		Assert.False(d.activation.isActive);
		Move(h, 0);
		Assert.True(d.activation.isActive);
		// With turnOffWhenInactive, the door follows the source actor back off.
		Move(h, 100);
		Assert.False(d.activation.isActive);
		// A completion-driven actor turned fully on, then back to its starting 0.
		knob.activation.completion = 1;
		Host.Frames(2);
		Assert.True(lamp.activation.isActive);
		knob.activation.completion = 0;
		Host.Frames(2);
		Assert.False(lamp.activation.isActive);
	}

	[Fact]
	public void LinkCopiesCompletion () {
		Actor s = null, g = null;
		Play.Scene(() => {
			var go = new GameObject("Knob");
			go.AddComponent<Trigger_Link>().link.mode = Trigger_Link.Link.LinkModes.Completion;
			s = Act<Actor>(go);
			var mid = new GameObject("Mid");
			var lg = mid.AddComponent<Trigger_Link_Group>();
			lg.link.mode = Trigger_Link.Link.LinkModes.Completion;
			lg.groupTag = "Group";
			g = Act<Actor>(new GameObject("G"));
			g.tag = "Group";
			foreach (var a in new[] { s, Act<Actor>(mid, go.GetComponent<Trigger_Link>()), g })
				a.activation.type = Internal_Actor.Activation.ActorType.CompletionDriven;
		});
		Host.Frame();
		// Completion .5 on the knob passes through Mid to the group actor, expected at y .5 but
		// not active; at 1 it reaches y 1 and turns active.
		s.activation.completion = .5f;
		Host.Frames(3);
		Assert.Equal(.5f, g.transform.position.y);
		Assert.False(g.activation.isActive);
		s.activation.completion = 1;
		Host.Frames(3);
		Assert.Equal(1, g.transform.position.y);
		Assert.True(g.activation.isActive);
	}

	[Fact]
	public void MetronomeTriggerTogglesOnItsGrid () {
		Actor a = null;
		Play.Scene(() => {
			Play.Add<Music_Metronome>().tag = "Metronome";
			// Left at count 0, it never toggles and the beat still reaches the others.
			Play.Add<Trigger_Metronome>();
			// This one toggles on each beat after a delay of three eighths; the checks at .6, .9
			// and 1.4 s expect off, on and off.
			var t = Play.Add<Trigger_Metronome>();
			t.segment = Seg.Beat;
			t.delaySegment = Seg.Eighth;
			t.count = 1;
			t.delayCount = 3;
			a = Act<Actor>(new GameObject("Door"), t);
		});
		Host.Seconds(.6f);
		Assert.False(a.activation.isActive);
		Host.Seconds(.3f);
		Assert.True(a.activation.isActive);
		Host.Seconds(.5f);
		Assert.False(a.activation.isActive);
	}

	[Fact]
	public void SnapDrawsTheTargetOntoItsPlace () {
		GameObject b = null, at = null; Transform m = null;
		Play.Scene(() => {
			var s = Plate<Trigger_Snap>(0);
			m = new GameObject("Place").transform;
			m.position = new Vector3(0, 3, 0);
			m.rotation = Quaternion.Euler(0, 45, 0);
			m.localScale = new Vector3(2, 2, 2);
			s.snap.target = b = Hero();
			s.snap.targetTransform = m;
			var now = Plate<Trigger_Snap>(10);
			now.timing.duration = 0;
			now.snap.target = at = Hero(-100);
			now.snap.targetTransform = m;
		});
		// Both targets start on their plates; after six frames b is only partway up, while the
		// zero-duration snap has already moved its target onto the place.
		b.transform.position = Vector3.zero;
		at.transform.position = new Vector3(10, 0, 0);
		Host.Frames(6);
		Assert.InRange(b.transform.position.y, .1f, 2.9f);
		Assert.Equal(m.position, at.transform.position);
		// A second later b matches the place's position, rotation and scale.
		Host.Seconds(1);
		Assert.True(b.transform.position == m.position && b.transform.rotation == m.rotation);
		Assert.Equal(m.localScale, b.transform.localScale);
	}

	[Fact]
	public void ActionListActorRunsItsLists () {
		Actor_Action_List a = null; AC.ActionListManager m = null; GameObject h = null;
		Play.Scene(() => {
			m = Play.Add<AC.ActionListManager>();
			m.tag = "GameEngine";
			a = Act<Actor_Action_List>(new GameObject("Lists"), Plate<Trigger>(0));
			a.onActionList = Play.Add<AC.ActionList>("On");
			a.offActionList = Play.Add<AC.ActionList>("Off");
			h = Hero();
		});
		// Entering makes the on list the only active list; after leaving, the off list is active,
		// possibly alongside the on list.
		Move(h, 0);
		Assert.Equal(new[] { a.onActionList }, m.activeLists);
		Move(h, 100);
		Assert.Contains(a.offActionList, m.activeLists);
	}
}
