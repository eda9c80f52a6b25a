// The start: does the engine host's part and no more. It registers the build list (each scene built in code with the
// project's own components, as the scene file holds them, blank cubes for art), the hero prefab, the screen and the
// layer names, then loads scene 0 and steps frames, giving taps as mouse input, and prints what happens.
using System;
using System.Collections.Generic;
using Solmevex;
using UnityEngine;

/// <summary>
/// Its static fields keep the menu and level objects that the scene builders make, so Main can
/// click, tap and wait on them after each load.
/// </summary>
static class Program {
	static UIButton selectorButton, continueButton;
	static TweenPosition selectorTween;
	static UILabel levelLabel;
	static Trigger_Push plate;
	static Actor door, portal;
	/// <summary>
	/// Name of the scene that Until last reported; each change prints one load line.
	/// </summary>
	static string scene = "";

	/// <summary>
	/// Each step waits with Until, which exits with 1 when a wait runs out, so reaching the end
	/// returns 0.
	/// </summary>
	static int Main () {
		Host.SetScreenSize(1920, 1080);
		// The array index is the layer number, and null slots stay unnamed. Layer 8 "NavMesh" is
		// the floor's layer and the taps' raycast mask, and layer 2 "Ignore Raycast" holds the
		// trigger volumes and plate tops.
		string[] layers = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", null, null, null, "NavMesh", "Hotspot", "TouchPlane" };
		for (int i = 0; i < layers.Length; i++) if (layers[i] != null) Host.SetLayerName(i, layers[i]);
		// The hero starts at x = -16 on layer 0, the only layer in a Volume's layerMask of 1, and
		// its "Player" tag is the tag that Volume masks on.
		GameObject hero = Box("Solmevex (Character)", new Vector3(-16, 0, 0), new Vector3(1, 2, 1), 0);
		hero.tag = "Player";
		hero.AddComponent<Animator>().SetStateLength("Idle", 0f);
		Host.AddResource("Controls_CharacterMovement/Solmevex (Character)", hero);
		// The order of registration gives the indices: AdaptiveQuality 0, MainMenu 1
		// (LevelManager.MENU), Level 1 2. With these three scenes LEVEL_COUNT is 3 - (1 + 1) = 1.
		Host.AddScene("AdaptiveQuality", Quality);
		Host.AddScene("MainMenu", Menu);
		Host.AddScene("Level 1", Level);

		Application.LoadLevel(0);
		Until("the main menu", () => Application.loadedLevel == LevelManager.MENU, 6);
		Say("quality level " + QualitySettings.GetQualityLevel() + " saved, measured at " + string.Join(" ", Host.labels));
		// Button made the levels button with its collider off, so this waits until something turns
		// it on, as UITools.ShowButton does once its fade ends.
		Until("the menu buttons", () => selectorButton.collider.enabled, 4);
		Say("menu shown; click: levels");
		// UIButton.OnClick runs the onClick list, here main.Hide and then selector.Show.
		selectorButton.gameObject.SendMessage("OnClick");
		// A UITweener disables itself when its factor reaches the end, so a disabled selectorTween
		// marks the slide as finished.
		Until("the level selector", () => !selectorTween.enabled, 3);
		Say("level selector in, level 1 shows " + levelLabel.text + "; click: continue");
		continueButton.gameObject.SendMessage("OnClick");
		// Scene 2 is the index of "Level 1" and matches level.sceneNumber.
		Until("level 1", () => Application.loadedLevel == 2, 3);
		// ReplaceTile makes one graph node for each triangle it is given, so a nonzero count shows
		// that the floor mesh reached the recast graph.
		Until("the floor", () => AstarPath.active.astarData.recastGraph.nodes.Count > 0, 1);
		Say("floor walkable (" + AstarPath.active.astarData.recastGraph.nodes.Count + " nodes), hero at " + HeroAt() + "; tap: plate");
		// The plate sits on layer 2, and Controls_Touches only raycasts layer 8, so the tap's ray
		// goes on to hit the floor collider under the plate.
		Host.Tap(Camera.main.WorldToScreenPoint(plate.transform.position));
		Until("the plate", () => plate.triggering.isOn, 5);
		Say("plate on, hero at " + HeroAt());
		Until("the door", () => door.activation.completion >= 1f, 3);
		Say("door open, raised to " + door.transform.position + "; tap: exit");
		// The portal is at x = 16, so the hero crosses the load trigger at x = 12 on the way.
		Host.Tap(Camera.main.WorldToScreenPoint(portal.transform.position));
		Until("the exit", () => portal.activation.isActive, 5);
		Say("exit reached and open, hero at " + HeroAt());
		// GA_Event records one entry per level end, holding the name of the level that was loaded.
		Until("the level end", () => GA_Event.levelEnds.Count > 0, 5);
		Say("level end (" + GA_Event.levelEnds[0] + "), fading out");
		Until("the main menu", () => Application.loadedLevel == LevelManager.MENU, 3);
		Until("the level panel", () => levelLabel.text == "CONTINUE", 1);
		Say("menu again, level 1 shows " + levelLabel.text);
		return 0;
	}

	/// <summary>
	/// Time is right-aligned to six characters with two decimals, so 3.5 prints as "  3.50".
	/// </summary>
	static void Say (string text) { Console.WriteLine("{0,6:0.00}s  {1}", Time.time, text); }

	// Steps frames until `done` (printing each scene load), or stops the run when it does not come.
	static void Until (string what, Func<bool> done, float seconds) {
		// The loop has no condition and steps a frame only after a failed check, so a wait that is
		// already met costs no frame. The deadline is fixed once from Time.time on entry.
		for (float end = Time.time + seconds; ; Host.Frame()) {
			// The assignment inside the message updates scene, so each load prints once.
			if (Application.loadedLevelName != scene) Say("scene " + Application.loadedLevel + " \"" + (scene = Application.loadedLevelName) + "\" loaded");
			if (done()) return;
			if (Time.time > end) { Say("stuck: no " + what); Environment.Exit(1); }
		}
	}

	static Vector3 HeroAt () { return Controls_CharacterMovement.shared.character.transform.position; }

	static void Quality () {
		GameObject go = new GameObject("AdaptiveQuality");
		AdaptiveQualitySetting_Android quality = go.AddComponent<AdaptiveQualitySetting_Android>();
		quality.fps = go.AddComponent<FPSCounter>();
		quality.fps.debugMode = true;
	}

	static void Menu () {
		MainPanel main = new GameObject("MainPanel").AddComponent<MainPanel>();
		// The click lambdas capture these locals, which are assigned further down, before any
		// click can run.
		LevelSelectorPanel selector = null;
		CreditsPanel credits = null;
		MusicPlayer player = null;
		Transform m = main.transform;
		main.logoSprite = Widget("Logo", m);
		main.casetteSprite = Widget("Casette", m);
		main.musicPlayerButton = Button("MusicButton", m, true, () => player.PlayPause()).gameObject;
		main.levelSelectorButton = (selectorButton = Button("LevelsButton", m, true, () => { main.Hide(); selector.Show(); })).gameObject;
		main.creditsButton = Button("CreditsButton", m, true, () => { main.Hide(); credits.OnCreditsButtonPressed(); }).gameObject;

		GameObject panel = new GameObject("LevelSelectorPanel");
		selectorTween = panel.AddComponent<TweenPosition>();
		// An enabled tween plays forward on its own, so the slide stays off until it is played.
		selectorTween.enabled = false;
		GameObject view = Child("ScrollView", panel.transform);
		selector = panel.AddComponent<LevelSelectorPanel>();
		// UIScrollView requires a UIPanel, so Unity adds one alongside it.
		selector.levelSelectorScrollView = view.AddComponent<UIScrollView>();
		selector.levelSelectorBackButton = Button("BackButton", panel.transform, true, () => { selector.Hide(); main.Show(); }).gameObject;
		LevelPanel level = Child("Level 1", view.transform).AddComponent<LevelPanel>();
		level.levelNumber = 1;
		level.sceneNumber = 2;
		level.levelNameLabel = levelLabel = Child("Name", level.transform).AddComponent<UILabel>();
		level.levelDoneButton = Button("DoneButton", level.transform, false, null);
		level.connectorLine = Child("Line", level.transform);
		level.continueButton = continueButton = Button("ContinueButton", level.transform, false, null);
		level.fadePanelTweenAlpha = Fade(0f, 1f);
		// The fade panel stays inactive until something activates it.
		level.fadePanelTweenAlpha.gameObject.SetActive(false);

		credits = new GameObject("CreditsPanel").AddComponent<CreditsPanel>();
		credits.creditsBackButton = Button("BackButton", credits.transform, true, () => { credits.OnCreditsBackButtonPressed(); main.Show(); }).gameObject;
		credits.gameObject.SetActive(false);

		player = new GameObject("MusicPlayer").AddComponent<MusicPlayer>();
		player.audioSource = player.gameObject.AddComponent<AudioSource>();
		// 44100 * 90 samples at 44100 Hz make a 90-second stereo clip.
		player.tracks = new[] { new MusicPlayer.Track { title = "Track 1", audioClip = AudioClip.Create("Track 1", 44100 * 90, 2, 44100, false, false) } };
		player.trackTitleLabel = Child("Title", player.transform).AddComponent<UILabel>();
		player.trackCounter = Child("Counter", player.transform).AddComponent<MusicPlayerTrackCounter>();
		player.trackCounter.label = player.trackCounter.gameObject.AddComponent<UILabel>();
		player.playPauseButton = main.musicPlayerButton.AddComponent<MusicPlayerPlayPauseButton>();
		player.playPauseButton.playButton = Child("Play", main.musicPlayerButton.transform);
		player.playPauseButton.pauseButton = Child("Pause", main.musicPlayerButton.transform);
		Button("NextButton", player.transform, false, player.NextTrack);
		Button("PreviousButton", player.transform, false, player.PreviousTrack);
	}

	static void Level () {
		// The camera sits 50 above the origin and looks straight down, so WorldToScreenPoint turns
		// floor positions into tap points.
		Camera camera = new GameObject("Main Camera").AddComponent<Camera>();
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 50, 0);
		camera.transform.rotation = Quaternion.Euler(90, 0, 0);
		new GameObject("A*").AddComponent<AstarPath>();
		// The floor: a 40 x 8 grid of triangles in world coordinates, and a collider for the taps.
		GameObject floor = new GameObject("Floor");
		floor.layer = 8;
		var verts = new List<Vector3>();
		var tris = new List<int>();
		// An 11 x 3 vertex grid, spaced 4 apart, spans x from -20 to 20 and z from -4 to 4. Vertex
		// (i, j) gets index i * 3 + j.
		for (int i = 0; i <= 10; i++) for (int j = 0; j <= 2; j++) verts.Add(new Vector3(i * 4 - 20, 0, j * 4 - 4));
		// Each cell is split into two triangles. For example, a = 0 gives (0, 1, 3) and (1, 4, 3);
		// the second runs their shared edge from 3 to 1, the reverse of the first's 1 to 3, which
		// ReplaceTile's reverse lookup links. 10 x 2 cells make 40 triangles.
		for (int i = 0; i < 10; i++) for (int j = 0; j < 2; j++) { int a = i * 3 + j; tris.AddRange(new[] { a, a + 1, a + 3, a + 1, a + 4, a + 3 }); }
		floor.AddComponent<MeshFilter>().mesh = new Mesh { vertices = verts.ToArray(), triangles = tris.ToArray() };
		floor.AddComponent<MeshRenderer>();
		BoxCollider ground = floor.AddComponent<BoxCollider>();
		ground.size = new Vector3(40, 1, 8);
		// A 1-high box centred at y = -0.5 has its top at y = 0, on the mesh plane.
		ground.center = new Vector3(0, -0.5f, 0);
		floor.AddComponent<Internal_NavMesh_Converter>();

		// Tagged names each object after its tag, so FindWithTag finds it. ActionList.Interact,
		// for one, looks up "GameEngine".
		Tagged("GameEngine").AddComponent<AC.ActionListManager>();
		Tagged("PersistentEngine").AddComponent<StateHandler>();
		Tagged("Casette");
		Tagged("Metronome").AddComponent<Music_Metronome>();
		Controls_PathFinding paths = Tagged("Controls_PathFinding").AddComponent<Controls_PathFinding>();
		paths.currentSeeker = paths.recastGraphSeeker = paths.gameObject.AddComponent<Seeker>();
		paths.pointGraphSeeker = paths.gameObject.AddComponent<Seeker>();
		// 1 << 8 = 256 masks the floor's layer only.
		Tagged("Controls_Touches").AddComponent<Controls_Touches>().raycastingLayerMask = 1 << 8;
		Controls_CharacterMovement movement = Tagged("Controls_CharacterMovement").AddComponent<Controls_CharacterMovement>();
		movement.ghostCharacter = new GameObject("Ghost");
		movement.pathPositionIndicator = new GameObject("PathPosition");
		movement.waypointDebugSphere = new GameObject("Waypoint");
		movement.lastWaypointDebugSphere = new GameObject("LastWaypoint");
		// This panel fades its value from 1 to 0, and because it is enabled on creation it plays
		// as soon as the scene starts.
		Fade(1f, 0f);
		new GameObject("Music").AddComponent<AudioSource>().gameObject.AddComponent<Music_Music>();

		// The plate opens the door on the beat and keeps it open when the hero steps off.
		plate = Volume<Trigger_Push>("Plate", new Vector3(-4, 0, 0), new Vector3(4, 1, 4));
		plate.triggering.offAction = Internal_Trigger.Triggering.Action.Nothing;
		plate.visuals.visualObject = Box("PlateTop", new Vector3(-4, 0.1f, 0), new Vector3(4, 0.2f, 4), 2);
		// At x = 4 the door is 8 deep, the floor's full z span.
		door = Box("Door", new Vector3(4, 1, 0), new Vector3(1, 2, 8), 0).AddComponent<Actor>();
		door.visuals.visualObject = door.gameObject;
		door.visuals.activationTranslation = new Vector3(0, 3, 0);
		door.timing.musical.musicalTiming = true;
		door.activation.triggers = new Internal_Trigger[] { plate };
		// The exit: crossing the load trigger saves the progress and opens the portal, whose trigger then ends the level.
		Trigger load = Volume<Trigger>("LoadTrigger", new Vector3(12, 0, 0), new Vector3(2, 1, 8));
		Trigger play = Volume<Trigger>("Portal", new Vector3(16, 0, 0), new Vector3(4, 1, 4));
		portal = play.gameObject.AddComponent<Actor>();
		portal.visuals.visualObject = Box("PortalTop", new Vector3(16, 0.1f, 0), new Vector3(4, 0.2f, 4), 2);
		Actor_Next_Level exit = new GameObject("Exit").AddComponent<Actor_Next_Level>();
		exit.nextLevelNumber = 2;
		exit.loadTrigger = load;
		exit.playTrigger = play;
		exit.playTriggerActor = portal;
		exit.activation.triggers = new Internal_Trigger[] { load, play };
	}

	static GameObject Child (string name, Transform parent) {
		var go = new GameObject(name);
		go.transform.parent = parent;
		return go;
	}

	static GameObject Tagged (string tag) {
		var go = new GameObject(tag);
		go.tag = tag;
		return go;
	}

	static GameObject Box (string name, Vector3 position, Vector3 size, int layer) {
		GameObject go = GameObject.CreatePrimitive(PrimitiveType.Cube);
		go.name = name;
		go.layer = layer;
		go.transform.position = position;
		go.transform.localScale = size;
		return go;
	}

	// A trigger volume for the hero (tag "Player"), out of the taps' way on "Ignore Raycast".
	static T Volume<T> (string name, Vector3 position, Vector3 size) where T : Trigger {
		GameObject go = Box(name, position, size, 2);
		// The collider becomes a trigger, so the hero passes through the volume.
		go.collider.isTrigger = true;
		T trigger = go.AddComponent<T>();
		trigger.collisionMasking.tag = "Player";
		trigger.collisionMasking.layerMask = 1;
		return trigger;
	}

	static TweenAlpha Fade (float from, float to) {
		TweenAlpha fade = new GameObject("FadePanel").AddComponent<TweenAlpha>();
		// Setting value to from makes the start value right before the first update.
		fade.from = fade.value = from;
		fade.to = to;
		return fade;
	}

	// An NGUI widget that fades in when shown.
	static GameObject Widget (string name, Transform parent) {
		GameObject go = Child(name, parent);
		TweenAlpha tween = go.AddComponent<TweenAlpha>();
		tween.from = 0f;
		tween.duration = 0.5f;
		tween.enabled = false;
		return go;
	}

	// An NGUI button; a hidden one takes clicks once UITools.ShowButton has shown it.
	static UIButton Button (string name, Transform parent, bool hidden, EventDelegate.Callback click) {
		GameObject go = Widget(name, parent);
		// A hidden button's collider stays off until it is shown, and a visible one takes clicks
		// at once.
		go.AddComponent<BoxCollider>().enabled = !hidden;
		UIButton button = go.AddComponent<UIButton>();
		// A null click adds nothing to onClick.
		if (click != null) EventDelegate.Add(button.onClick, click);
		return button;
	}
}
