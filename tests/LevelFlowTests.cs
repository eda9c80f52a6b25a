/*
 * Exercises level ends, cutscene endings and the menu's level panels across a list of built
 * scenes. Build resets the host, registers the given scene builders by index and loads one. Each
 * builder from Level and Panels runs when its scene loads and overwrites the static hero, exit,
 * music and fade fields, so these always belong to the latest scene. Progress is read and written
 * through PlayerPrefs under Actor_Next_Level's key.
 */
using System;
using Solmevex;
using UnityEngine;
using Xunit;

public class LevelFlowTests {
	static string key = Actor_Next_Level.REACHED_MAX_LEVEL_INDEX_KEY;
	static Action none = () => {};
	static GameObject hero;
	static Actor exit;
	static AudioSource music;
	static TweenAlpha fade;

	// The game's build list (boot, menu, two levels), playing scene `at`.
	static void Build (int at, params Action[] scenes) {
		Host.Reset();
		// Names follow build index (0 Boot, 1 Menu, 2 L1, 3 L2), so level number n is scene n + 1;
		// only as many scenes as builders are added.
		for (int i = 0; i < scenes.Length; i++) Host.AddScene(new[] { "Boot", "Menu", "L1", "L2" }[i], scenes[i]);
		Application.LoadLevel(at);
	}

	// The black panel over the screen: fades in from black on its own, PlayReverse fades to black.
	static TweenAlpha Fade (float duration) {
		fade = Play.Add<TweenAlpha>("FadePanel");
		fade.from = 1; fade.to = 0; fade.duration = duration;
		return fade;
	}

	static Trigger Plate (float x) {
		var t = Play.Cube("Plate", new Vector3(x, 0, 0), Vector3.one).AddComponent<Trigger>();
		t.GetComponent<Collider>().isTrigger = true;
		t.collisionMasking.layerMask = ~0;
		return t;
	}

	// A level's end: a plate at 0 saves progress and opens the exit plate at 4 (a trigger on an actor).
	static Action Level (int next) {
		return () => {
			Fade(0.5f);
			music = Play.Add<AudioSource>("Music");
			music.gameObject.AddComponent<Music_Music>();
			Trigger load = Plate(0), play = Plate(4);
			exit = play.gameObject.AddComponent<Actor>();
			exit.visuals.visualObject = new GameObject("Sign");
			var end = Play.Add<Actor_Next_Level>();
			end.nextLevelNumber = next;
			end.loadTrigger = load; end.playTrigger = play; end.playTriggerActor = exit;
			// Both plates activate the actor; the play plate only counts once the load plate has
			// saved progress and activated exit.
			end.activation.triggers = new Internal_Trigger[] { load, play };
			hero = Play.Cube("Hero", new Vector3(-4, 0, 0), Vector3.one);
		};
	}

	/// <summary>
	/// Teleports the hero cube and runs frames so trigger entry and exit are seen.
	/// </summary>
	static void Walk (float x, int frames) {
		hero.transform.position = new Vector3(x, 0, 0);
		Host.Frames(frames);
	}

	[Fact]
	public void LevelEndSavesProgressThenFadesAndLoadsTheNextLevelOrTheMenu () {
		GA_Event.levelEnds.Clear();
		Build(2, none, none, Level(2), Level(3));
		// The play plate does nothing yet; exit stays inactive until the load plate at 0 is
		// reached.
		Walk(4, 20);
		Assert.False(exit.activation.isActive);
		Walk(0, 20);
		Assert.Equal(2, PlayerPrefs.GetInt(key));
		Assert.True(exit.activation.isActive);
		Assert.Empty(GA_Event.levelEnds);
		// On the play plate the end is logged under the scene name, the music fades and the panel
		// darkens; 0.3 s later scene 3 (level 2) is loaded.
		Walk(4, 18);
		Assert.Equal(new[] { "L1" }, GA_Event.levelEnds);
		Assert.True(music.volume < 0.8f && fade.value > 0.5f);
		Host.Seconds(0.3f);
		Assert.Equal(3, Application.loadedLevel);
		// The last level: a number beyond the level count is not saved; its exit leads to the menu.
		Walk(0, 20);
		Walk(4, 40);
		Assert.Equal(2, PlayerPrefs.GetInt(key));
		Assert.Equal(LevelManager.MENU, Application.loadedLevel);
	}

	[Fact]
	public void CutsceneClipsPlayInTurnThenFadeSaveAndLoadTheNextScene () {
		Animation anim = null;
		Build(2, none, none, () => {
			Fade(1);
			anim = Play.Add<Animation>();
			anim.AddClip(new AnimationClip { length = 1 }, "Rise");
			anim.AddClip(new AnimationClip { length = 2 }, "Fall");
			var p = anim.gameObject.AddComponent<PlayAllAnimationClip>();
			p.loadNextSceneOnFinish = p.saveLevelProgressOnFinish = true;
			p.nextLevelNumber = 2;
		}, none);
		// Rise plays for 1 s, then Fall for 2 s. At 2.5 s the fade is about halfway, and progress
		// is saved only when the clips finish at 3 s, just before scene 3 loads.
		Host.Seconds(0.5f);
		Assert.True(anim.IsPlaying("Rise"));
		Host.Seconds(2);
		Assert.True(anim.IsPlaying("Fall"));
		Assert.InRange(fade.value, 0.3f, 0.7f);
		Assert.False(PlayerPrefs.HasKey(key));
		Host.Seconds(0.6f);
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(2, PlayerPrefs.GetInt(key));
	}

	// The menu's three level panels (levels 1 to 3 in scenes 2 to 4), with `saved` progress if above 0.
	static LevelPanel[] Panels (int saved) {
		var p = new LevelPanel[3];
		Build(1, none, () => {
			// Progress is written inside the builder, so the write follows the Host.Reset that
			// Build runs.
			if (saved > 0) PlayerPrefs.SetInt(key, saved);
			Fade(0.5f).gameObject.SetActive(false);
			for (int i = 0; i < 3; i++) {
				p[i] = Play.Add<LevelPanel>();
				p[i].levelNumber = i + 1; p[i].sceneNumber = i + 2;
				p[i].levelNameLabel = Play.Add<UILabel>();
				p[i].levelDoneButton = Play.Add<UIButton>();
				p[i].continueButton = Play.Add<UIButton>();
				p[i].connectorLine = new GameObject();
				// The last level has no short connector.
				if (i < 2) p[i].connectorLineShort = new GameObject();
				p[i].fadePanelTweenAlpha = fade;
			}
		}, none, none);
		// One frame lets the panels set themselves up from the saved progress.
		Host.Frame();
		return p;
	}

	[Fact]
	public void LevelPanelsFollowProgressAndTheirButtonFadesOutAndLoadsTheLevel () {
		LevelPanel[] p = Panels(2);
		// With progress 2, level 1 keeps its done button and long connector, and its other parts
		// are destroyed; level 2 is the one to continue; level 3 keeps none of its parts.
		Assert.True(p[0].levelDoneButton && p[0].connectorLine && !p[0].continueButton && !p[0].connectorLineShort);
		Assert.Equal("CONTINUE", p[1].levelNameLabel.text);
		Assert.True(p[1].continueButton && p[1].connectorLineShort && !p[1].levelDoneButton && !p[1].connectorLine);
		Assert.False(p[2].levelNameLabel || p[2].levelDoneButton || p[2].continueButton || p[2].connectorLine);
		// The click activates the hidden fade panel; after its 0.5 s fade, scene 3 (panel 1's
		// sceneNumber) replaces the menu.
		p[1].continueButton.gameObject.SendMessage("OnClick");
		Assert.True(fade.gameObject.activeSelf);
		Host.Seconds(0.4f);
		Assert.Equal(LevelManager.MENU, Application.loadedLevel);
		Host.Seconds(0.2f);
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void WithoutSavedProgressTheFirstLevelIsReached () {
		LevelPanel[] p = Panels(0);
		// Without saved progress the panels store level 1 as reached and offer it to continue.
		Assert.Equal(1, PlayerPrefs.GetInt(key));
		Assert.Equal("CONTINUE", p[0].levelNameLabel.text);
		Assert.False(p[1].continueButton);
	}
}
