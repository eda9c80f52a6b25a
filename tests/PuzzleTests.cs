/*
 * Puzzle components are driven by scripted input and checked by their results. Each test builds a
 * scene inside Play.Scene, then either moves and presses the mouse through Host, or moves a hero
 * cube onto trigger plates. It then asserts on transforms, materials and activation state. Knobs
 * and the rubber take pointer drags directly. Most other actors are wired through Make to a Plate,
 * which turns on when the layer-10 hero sits inside it. Layers and Rig are called from inside the
 * scene builders.
 */
using Solmevex;
using UnityEngine;
using Xunit;

public class PuzzleTests {
	/// <summary>
	/// Names layers 8 and 9. Every knob and oscilloscope scene calls this before it adds any knob.
	/// </summary>
	static void Layers () { Host.SetLayerName(8, "TouchPlane"); Host.SetLayerName(9, "Hotspot"); }

	static God_Knob Knob (Vector3 at) {
		// The cube is 6 wide, so Drag's 2-unit circle stays within its 3-unit half-width. Pointing
		// touchPlaneCenterObject at the knob itself puts the touch centre on the same point that
		// Drag circles.
		var k = Play.Cube("Knob", at, new Vector3(6, 1, 6)).AddComponent<God_Knob>();
		k.touchPlaneCenterObject = k.gameObject;
		return k;
	}

	// Holds the mouse on a circle of radius 2 round c (on the knob's top) and moves it from angle `from` to `to` (degrees, x toward z).
	static void Drag (Vector3 c, float from, float to) {
		// MoveTowards moves the angle at most 10 degrees per pass and lands exactly on `to`, so
		// the exact float comparison below does end the loop. For example, 0 to -40 sets 0, -10,
		// -20, -30 and -40, one frame each. The 0.5 in y puts the point on the top face of the
		// 1-high cube.
		for (float a = from; ; a = Mathf.MoveTowards(a, to, 10)) {
			Host.SetMouse(Play.Screen(c + new Vector3(Mathf.Cos(a * Mathf.Deg2Rad) * 2, 0.5f, Mathf.Sin(a * Mathf.Deg2Rad) * 2)), true);
			Host.Frame();
			if (a == to) break;
		}
	}

	/// <summary>
	/// Lifts the button where the pointer already is, then lets 30 frames pass so snapping and
	/// easing finish before the asserts.
	/// </summary>
	static void Release () { Host.SetMouse(Input.mousePosition, false); Host.Frames(30); }

	/// <summary>
	/// The plates sit at On, and Step moves the hero there to turn them on. Off is the hero's
	/// start, clear of every plate in these tests.
	/// </summary>
	static readonly Vector3 On = new Vector3(-20, 0, -20), Off = new Vector3(0, 0, -30);

	// A trigger volume that reacts to the hero's layer 10; the hero cube waits at Off.
	static Trigger Plate (Vector3 at) {
		var t = Play.Cube("Plate", at, Vector3.one).AddComponent<Trigger>();
		t.collider.isTrigger = true;
		// The mask 1 << 10 matches layer 10, which Hero sets on its cube.
		t.collisionMasking.layerMask = 1 << 10;
		return t;
	}

	static GameObject Hero () { var h = Play.Cube("Hero", Off, Vector3.one); h.layer = 10; return h; }

	/// <summary>
	/// Teleports by setting the position rather than moving through physics, then waits `frames`
	/// frames (30 by default) so trigger events and eased completion catch up.
	/// </summary>
	static void Step (GameObject hero, Vector3 to, int frames = 30) { hero.transform.position = to; Host.Frames(frames); }

	static T Make<T> (string name, params Internal_Trigger[] triggers) where T : Internal_Actor {
		var a = Play.Add<T>(name);
		a.activation.triggers = triggers;
		// Only Actor subclasses get their visuals.visualObject pointed at themselves. For other
		// Internal_Actor types the `as` cast gives null and the step is skipped.
		var v = a as Actor;
		if (v != null) v.visuals.visualObject = a.gameObject;
		return a;
	}

	// The hero's controllers, as a level holds them, with the cassette at `casette`.
	static void Rig (Vector3 casette) {
		// Registers the character model under the resource path used for the hero and tags each
		// controller. The Casette object's position is what the amplifier test expects it to turn
		// toward.
		var model = new GameObject("Solmevex");
		model.AddComponent<Animator>();
		Host.AddResource("Controls_CharacterMovement/Solmevex (Character)", model);
		new GameObject("Casette") { tag = "Casette" }.transform.position = casette;
		Play.Add<AC.ActionListManager>().tag = "GameEngine";
		Play.Add<StateHandler>().tag = "PersistentEngine";
		Play.Add<Controls_PathFinding>().tag = "Controls_PathFinding";
		Play.Add<Controls_Touches>().tag = "Controls_Touches";
		var m = Play.Add<Controls_CharacterMovement>();
		m.tag = "Controls_CharacterMovement";
		// One Ghost object fills all three references, so none of them is left null.
		m.ghostCharacter = m.waypointDebugSphere = m.lastWaypointDebugSphere = new GameObject("Ghost");
	}

	/// <summary>
	/// A drag the other way first (0 to -40) is held at the bottom: yaw and completion stay 0, but
	/// the dragged material shows. Dragging on to +100 gives yaw 260, which is -100, because a drag
	/// from x toward z turns the knob the negative way. Completion then reads 100/360. The release
	/// snaps to 270 (-90) with completion 0.25 and snap state -1, and the material swaps back.
	/// </summary>
	[Fact]
	public void KnobTurnsWithTheDragWithinLimitsAndSnaps () {
		God_Knob knob = null; var dragged = new Material((Shader)null);
		Play.Scene(() => { Layers(); Play.TopCamera(); knob = Knob(Vector3.zero); knob.draggedMaterial = dragged; });
		Host.Frame();
		Drag(Vector3.zero, 0, -40);
		Assert.Same(dragged, knob.renderer.sharedMaterial);
		Assert.Equal(0f, knob.transform.eulerAngles.y, 2);
		Assert.Equal(0f, knob.completion);
		Drag(Vector3.zero, -40, 100);
		Assert.Equal(260f, knob.transform.eulerAngles.y, 1);
		Assert.Equal(100f / 360f, knob.completion, 3);
		Release();
		Assert.Equal(270f, knob.transform.eulerAngles.y, 0);
		Assert.Equal(0.25f, knob.completion, 2);
		Assert.Equal(-1, knob.snap.currentSnapState);
		Assert.NotSame(dragged, knob.renderer.sharedMaterial);
	}

	/// <summary>
	/// With limits -90 and 90, a -150 drag stops at yaw 90. Completion is 0.5, which is 90 over the
	/// 180-degree span. The next drag starts at 0 again but continues from the knob's current
	/// angle: +30 brings it to yaw 60, and 60/180 gives 1/3. After that release the yaw is still
	/// 60, so with a threshold of 10 it was not pulled to another angle.
	/// </summary>
	[Fact]
	public void KnobClampsBetweenOrderedLimitsGoesOnFromTheLastDragAndSnapsOnlyNearAStep () {
		God_Knob knob = null;
		Play.Scene(() => {
			Layers(); Play.TopCamera(); knob = Knob(Vector3.zero);
			knob.angularLimits.bottomLimit = -90; knob.angularLimits.topLimit = 90; knob.snap.treshold = 10;
		});
		Host.Frame();
		Drag(Vector3.zero, 0, -150); Release();
		Assert.Equal(90f, knob.transform.eulerAngles.y, 1);
		Assert.Equal(0.5f, knob.completion, 3);
		Assert.Equal(1, knob.snap.currentSnapState);
		Drag(Vector3.zero, 0, 30); Release();
		Assert.Equal(60f, knob.transform.eulerAngles.y, 1);
		Assert.Equal(1f / 3, knob.completion, 3);
		Assert.Equal(1, knob.snap.currentSnapState);
	}

	/// <summary>
	/// Forty frames of back-and-forth rubbing lift the door's completion above 0.4 and tint the
	/// rubber's black material toward red. Ten seconds of holding still drains it below 0.1, and
	/// releasing then does not turn the door on. After 120 more rubbing frames completion passes
	/// 0.95, but the door waits for the release. The release sets completion to 1, turns the door
	/// on and moves it to y 1.
	/// </summary>
	[Fact]
	public void RubbingRaisesCompletionStillnessDrainsItAndAFullRubTurnsOn () {
		God_Rubber rub = null; Actor door = null;
		Play.Scene(() => {
			Play.TopCamera();
			rub = Play.Cube("Rubber", Vector3.zero, new Vector3(20, 1, 20)).AddComponent<God_Rubber>();
			rub.renderer.sharedMaterial = new Material((Shader)null) { color = Color.black };
			rub.triggering.isOneTime = true;
			door = Play.Add<Actor>("Door");
			door.visuals.visualObject = door.gameObject;
			door.activation.triggers = new Internal_Trigger[] { rub };
		});
		Host.Frame();
		var p = Play.Screen(Vector3.zero);
		// i % 2 alternates between 0 and 1, so the held pointer jumps between p and 60 pixels
		// right of p on every frame.
		for (int i = 0; i < 40; i++) { Host.SetMouse(p + Vector3.right * 60 * (i % 2), true); Host.Frame(); }
		float rubbed = door.activation.completion;
		Assert.True(rubbed > 0.4f);
		Assert.True(rub.renderer.material.color.r > 0.4f);
		Host.Seconds(10);
		Assert.True(door.activation.completion < 0.1f);
		Release();
		Assert.False(door.activation.isActive);
		for (int i = 0; i < 120; i++) { Host.SetMouse(p + Vector3.right * 60 * (i % 2), true); Host.Frame(); }
		Assert.True(door.activation.completion >= 0.95f);
		Assert.False(door.activation.isActive);
		Release();
		Assert.Equal(1f, door.activation.completion);
		Assert.True(door.activation.isActive);
		Assert.Equal(1f, door.transform.position.y, 3);
	}

	/// <summary>
	/// The four knobs stand 8 apart at x -12, -4, 4 and 12, so their 6-wide cubes don't overlap.
	/// After the first frame the scope's first material holds a texture that is red at column 250,
	/// row 50. Three knobs turned 90 degrees plus 2.5 seconds do not complete it. After the fourth
	/// knob, the red moves to row 41 and row 50 turns black, and 2.5 more seconds complete it.
	/// </summary>
	[Fact]
	public void FourKnobsMatchingTheTargetWaveCompleteTheOscilloscope () {
		Actor_Oscilloscope osc = null; var knobs = new Internal_Trigger[4];
		Play.Scene(() => {
			Layers(); Play.TopCamera();
			for (int i = 0; i < 4; i++) knobs[i] = Knob(new Vector3(i * 8 - 12, 0, 0));
			osc = Play.Add<Actor_Oscilloscope>("Scope");
			osc.gameObject.AddComponent<MeshRenderer>().sharedMaterials = new[] { new Material((Shader)null), new Material((Shader)null) };
			osc.activation.triggers = knobs;
			osc.targetWaveform1 = osc.targetWaveform2 = osc.targetWaveform3 = osc.targetWaveform4 = -1;
		});
		Host.Frame();
		var wave = (Texture2D)osc.renderer.sharedMaterials[0].GetTexture("_MainTex");
		Assert.Equal(Color.red, wave.GetPixel(250, 50));
		// Each knob is dragged around its own centre and released before the next one, so only one
		// is held at a time.
		for (int i = 0; i < 3; i++) { Drag(knobs[i].transform.position, 0, 90); Release(); }
		Host.Seconds(2.5f);
		Assert.False(osc.complete);
		Drag(knobs[3].transform.position, 0, 90); Release();
		Assert.Equal(Color.red, wave.GetPixel(250, 41));
		Assert.Equal(Color.black, wave.GetPixel(250, 50));
		Host.Seconds(2.5f);
		Assert.True(osc.complete);
	}
	/// <summary>
	/// Two separate plates at On serve activation and lookAt, and the hero inside both turns both
	/// on. After 120 frames the amplifier floats at y 10, faces +x toward the casette at (40, 10,
	/// 0), is kinematic, and its beam has zero length. Holding the pointer on it for 90 frames
	/// sinks it to y 5 without firing. The release fires the output actor, lifts the amplifier back
	/// to 10, and sets the beam's y scale to 40 - 18.5.
	/// </summary>
	[Fact]
	public void AmplifierLevitatesTurnsToTheCasetteAndItsPressFiresTheOutput () {
		Actor_Amplifier amp = null; Actor output = null; GameObject beam = null, hero = null;
		Play.Scene(() => {
			Play.TopCamera(); Rig(new Vector3(40, 10, 0)); hero = Hero();
			amp = Play.Cube("Amplifier", Vector3.zero, Vector3.one).AddComponent<Actor_Amplifier>();
			amp.gameObject.AddComponent<Rigidbody>();
			amp.activation.triggers = new Internal_Trigger[] { Plate(On) };
			amp.amplifier.lookAtTriggers = new Internal_Trigger[] { Plate(On) };
			amp.amplifier.beam = beam = new GameObject("Beam");
			amp.amplifier.outputActor = output = Make<Actor>("Output");
		});
		Host.Frame();
		Step(hero, On, 120);
		Assert.Equal(10f, amp.transform.position.y, 1);
		Assert.True(Vector3.Dot(amp.transform.forward, Vector3.right) > 0.99f);
		Assert.True(amp.rigidbody.isKinematic);
		Assert.Equal(0f, beam.transform.localScale.y);
		// This is the screen point of the amplifier after it has risen to y 10.
		Host.SetMouse(Play.Screen(amp.transform.position), true);
		Host.Frames(90);
		Assert.Equal(5f, amp.transform.position.y, 1);
		Assert.False(output.activation.isActive);
		Host.SetMouse(Input.mousePosition, false);
		Host.Frames(90);
		Assert.True(output.activation.isActive);
		Assert.Equal(10f, amp.transform.position.y, 1);
		Assert.Equal(40f - 18.5f, beam.transform.localScale.y, 1);
	}

	/// <summary>
	/// Before the plate is pressed, the beam texture offset is (0,-1), the glow scale is 0, and the
	/// key is lifted to local (5,20,0) although it was placed at (5,0,0). At full completion the
	/// offset is (0,0), the glow is 70 on each axis, and the key is back at (5,0,0).
	/// </summary>
	[Fact]
	public void CrystalBeamGlowAndKeyFollowCompletion () {
		Actor_Crystal c = null; GameObject hero = null;
		Play.Scene(() => {
			hero = Hero();
			c = Make<Actor_Crystal>("Crystal", Plate(On));
			c.crystal.beam = new GameObject("Beam");
			c.crystal.beam.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null);
			c.crystal.glow = new GameObject("Glow");
			c.crystal.key = new GameObject("Key"); c.crystal.keyhole = new GameObject("Keyhole");
			c.crystal.key.transform.position = new Vector3(5, 0, 0);
		});
		Host.Frame();
		Assert.Equal(new Vector2(0, -1), c.crystal.beam.renderer.material.mainTextureOffset);
		Assert.Equal(Vector3.zero, c.crystal.glow.transform.localScale);
		Assert.Equal(new Vector3(5, 20, 0), c.crystal.key.transform.localPosition);
		Step(hero, On);
		Assert.Equal(Vector2.zero, c.crystal.beam.renderer.material.mainTextureOffset);
		Assert.Equal(Vector3.one * 70, c.crystal.glow.transform.localScale);
		Assert.Equal(new Vector3(5, 0, 0), c.crystal.key.transform.localPosition);
	}

	/// <summary>
	/// Two Actor_Destroy actors share one plate. The one left on its default action destroys the
	/// rock, which Unity's == then reports as null. The other disables the gate when on and enables
	/// it again when off.
	/// </summary>
	[Fact]
	public void DestroyActorsDestroyDisableAndReEnableTheirTargets () {
		GameObject rock = null, gate = null, hero = null;
		Play.Scene(() => {
			var t = Plate(On); hero = Hero();
			Make<Actor_Destroy>("Breaker", t).target = rock = new GameObject("Rock");
			var d = Make<Actor_Destroy>("Hider", t);
			d.target = gate = new GameObject("Gate");
			d.onAction = Actor_Destroy.Action.Disable; d.offAction = Actor_Destroy.Action.Enable;
		});
		Host.Frame();
		Assert.True(rock != null);
		Step(hero, On, 5);
		Assert.True(rock == null);
		Assert.False(gate.activeSelf);
		Step(hero, Off, 5);
		Assert.True(gate.activeSelf);
	}

	/// <summary>
	/// When the plate turns on, the inactive Burst is activated and a clone of the Spark resource
	/// appears at the actor's position, (3,0,3).
	/// </summary>
	[Fact]
	public void EffectActorRestartsEffectsAndSpawnsPrefabsWhenTheTriggerTurnsOn () {
		Actor_Effect e = null; GameObject fx = null, hero = null;
		Play.Scene(() => {
			hero = Hero();
			e = Make<Actor_Effect>("Effect", Plate(On));
			e.transform.position = new Vector3(3, 0, 3);
			e.effectsToPlay = new[] { fx = new GameObject("Burst") };
			fx.SetActive(false);
			var spark = new GameObject("Spark");
			Host.AddResource("Spark", spark);
			e.effectPrefabs = new[] { spark };
		});
		Host.Frame();
		Step(hero, On, 5);
		Assert.True(fx.activeSelf);
		Assert.Equal(new Vector3(3, 0, 3), GameObject.Find("Spark(Clone)").transform.position);
	}

	/// <summary>
	/// With the hero on neither plate, 62 frames take the fly past x -5 toward A at x -20. B's
	/// FlyAnchor meanwhile shifts B by a nonzero amount of at most 4 in x and z. Turning on the
	/// second plate, which pairs with the second target B, brings the fly within 10 units of B in
	/// 300 frames.
	/// </summary>
	[Fact]
	public void FlyHeadsForTheTargetOfTheTriggerThatChanged () {
		Actor_Fly fly = null; GameObject b = null, hero = null;
		Play.Scene(() => {
			hero = Hero();
			fly = Make<Actor_Fly>("Fly", Plate(new Vector3(-10, 0, -20)), Plate(On));
			var a = new GameObject("A"); a.transform.position = new Vector3(-20, 0, 0);
			b = new GameObject("B"); b.transform.position = new Vector3(20, 0, 0);
			b.AddComponent<FlyAnchor>();
			fly.targets = new[] { a, b };
		});
		Host.Frames(62);
		Assert.True(fly.transform.position.x < -5);
		var moved = b.transform.position - new Vector3(20, 0, 0);
		Assert.True(moved != Vector3.zero && Mathf.Abs(moved.x) <= 4 && Mathf.Abs(moved.z) <= 4);
		Step(hero, On, 300);
		Assert.True(Vector3.Distance(fly.transform.position, b.transform.position) < 10);
	}

	/// <summary>
	/// Fully on, the light reaches intensity 8. Off, it falls to minIntensity 0.5 rather than to 0.
	/// </summary>
	[Fact]
	public void LightIntensityFollowsCompletion () {
		Light bulb = null; GameObject hero = null;
		Play.Scene(() => {
			hero = Hero();
			bulb = new GameObject("Bulb").AddComponent<Light>();
			Make<Actor_Light>("Lamp", Plate(On)).lights = new[] { new Actor_Light.LightModifications { light = bulb, minIntensity = 0.5f } };
		});
		Host.Frame();
		Step(hero, On);
		Assert.Equal(8f, bulb.intensity);
		Step(hero, Off);
		Assert.Equal(0.5f, bulb.intensity);
	}

	/// <summary>
	/// The material is shared, so "_Color" can be read directly: blue before the plate, red once it
	/// is on.
	/// </summary>
	[Fact]
	public void MaterialColorFollowsCompletion () {
		var mat = new Material((Shader)null); GameObject hero = null;
		Play.Scene(() => {
			hero = Hero();
			var a = Make<Actor_MaterialColor>("Tint", Plate(On));
			a.materialColor.material = mat;
			a.materialColor.inactiveColor = Color.blue; a.materialColor.activeColor = Color.red;
		});
		Host.Frame();
		Assert.Equal((Vector4)Color.blue, mat.GetVector("_Color"));
		Step(hero, On);
		Assert.Equal((Vector4)Color.red, mat.GetVector("_Color"));
	}

	/// <summary>
	/// Jets 0 and 1 start with box depths 1 and 2. Four seconds of pressing the water stop its own
	/// emission and raise jet 0's start speed to 10. They also stretch the boxes to 8 and 16. Jet
	/// 1's centre moves to 8, so its box grows forward from the jet. Three seconds after the
	/// release, emission is back, the speed is 5 and jet 1's depth is 2.
	/// </summary>
	[Fact]
	public void PressingTheWaterStopsItAndPushesTheLinkedJets () {
		Actor_Water w = null; var jets = new ParticleSystem[2];
		Play.Scene(() => {
			Play.TopCamera();
			w = Play.Cube("Water", Vector3.zero, new Vector3(4, 1, 4)).AddComponent<Actor_Water>();
			w.selfEmitter = w.gameObject.AddComponent<ParticleSystem>();
			for (int i = 0; i < 2; i++) {
				jets[i] = new GameObject("Jet").AddComponent<ParticleSystem>();
				jets[i].gameObject.AddComponent<BoxCollider>().size = new Vector3(1, 1, 1 + i);
				jets[i].transform.position = new Vector3(10 + 10 * i, 0, 0);
			}
			w.linkedEmitters = jets;
		});
		Host.Frame();
		Host.SetMouse(Play.Screen(Vector3.zero), true);
		Host.Seconds(4);
		var box = jets[1].GetComponent<BoxCollider>();
		Assert.False(w.selfEmitter.enableEmission);
		Assert.Equal(10f, jets[0].startSpeed, 3);
		Assert.Equal(8f, jets[0].GetComponent<BoxCollider>().size.z, 3);
		Assert.Equal(16f, box.size.z, 3);
		Assert.Equal(8f, box.center.z, 3);
		Host.SetMouse(Input.mousePosition, false);
		Host.Seconds(3);
		Assert.True(w.selfEmitter.enableEmission);
		Assert.Equal(5f, jets[0].startSpeed, 3);
		Assert.Equal(2f, box.size.z, 3);
		// A quick tap: the release stops the growing, so each jet still ends at its own length.
		Host.SetMouse(Input.mousePosition, true); Host.Frames(3);
		Host.SetMouse(Input.mousePosition, false); Host.Seconds(3);
		Assert.Equal(1f, jets[0].GetComponent<BoxCollider>().size.z, 3);
		Assert.Equal(2f, box.size.z, 3);
	}

	/// <summary>
	/// Here the water is a trigger, and stones are moved in and out of it. When the first stone
	/// leaves, emission stays off because the second is still inside. Only after the second leaves
	/// does emission return and the speed drop to 5.
	/// </summary>
	[Fact]
	public void WaterStaysPressedUntilTheLastColliderInsideLeaves () {
		Actor_Water w = null; GameObject a = null, b = null;
		Play.Scene(() => {
			w = Play.Cube("Water", Vector3.zero, new Vector3(4, 1, 4)).AddComponent<Actor_Water>();
			w.collider.isTrigger = true;
			w.selfEmitter = w.gameObject.AddComponent<ParticleSystem>();
			w.linkedEmitters = new[] { Play.Cube("Jet", new Vector3(50, 0, 0), Vector3.one).AddComponent<ParticleSystem>() };
			a = Play.Cube("Stone", Off, Vector3.one); b = Play.Cube("Stone", On, Vector3.one);
		});
		// No Host.Frame runs before this, so these five frames also start the scene.
		Step(a, Vector3.zero, 5);
		Step(b, Vector3.zero, 5);
		// Only the first stone in presses: one jet's speed goes up by 1.5 + 1 once.
		Assert.Equal(12.5f, w.linkedEmitters[0].startSpeed, 3);
		Step(a, Off, 5);
		Assert.False(w.selfEmitter.enableEmission);
		Step(b, On, 5);
		Assert.True(w.selfEmitter.enableEmission);
		Assert.Equal(5f, w.linkedEmitters[0].startSpeed, 3);
	}

	/// <summary>
	/// With the plate off, the fall emits 0, the sheet is 0 wide, and the foam sits at y 11, the
	/// top of the 2-high pool centred at 10. Once the plate is on, emission returns to the 40 set
	/// in the scene and the width returns to 6. With the pool raised to 20, the foam moves to 21.
	/// The sheet becomes 76.5 tall with its centre at 100 - 76.5/2, so it hangs down from the
	/// fall's emitter at y 100. The particle lifetime is that length divided by 125.
	/// </summary>
	[Fact]
	public void WaterfallWidthAndEmissionFollowCompletionAndItsSheetsTheFall () {
		Actor_Waterfall wf = null; GameObject pool = null, sheet = null, hero = null;
		Play.Scene(() => {
			hero = Hero();
			wf = Make<Actor_Waterfall>("Waterfall", Plate(On));
			wf.fallingParticle = new GameObject("Fall").AddComponent<ParticleSystem>();
			wf.fallingParticle.transform.position = new Vector3(0, 100, 0);
			wf.fallingParticle.emissionRate = 40;
			wf.foamParticle = new GameObject("Foam").AddComponent<ParticleSystem>();
			pool = Play.Cube("Pool", new Vector3(0, 10, 0), new Vector3(30, 2, 30));
			wf.waterCollider = (BoxCollider)pool.collider;
			wf.waterPlanes = new[] { sheet = new GameObject("Sheet") };
			sheet.transform.localScale = new Vector3(6, 1, 1);
		});
		Host.Frame();
		Assert.Equal(0f, wf.fallingParticle.emissionRate);
		Assert.Equal(0f, sheet.transform.localScale.x);
		Assert.Equal(11f, wf.foamParticle.transform.position.y, 3);
		Step(hero, On);
		Assert.Equal(40f, wf.fallingParticle.emissionRate);
		Assert.Equal(6f, sheet.transform.localScale.x);
		pool.transform.position = new Vector3(0, 20, 0);
		Host.Frame();
		Assert.Equal(21f, wf.foamParticle.transform.position.y, 3);
		Assert.Equal(76.5f, sheet.transform.localScale.y, 3);
		Assert.Equal(100f - 76.5f / 2, sheet.transform.position.y, 3);
		Assert.Equal(76.5f / 125f, wf.fallingParticle.startLifetime, 4);
	}
}
