/*
 * Checks the menu panels, the music player and tap-driven scene pieces. Each test builds its scene
 * with Play.Scene, sends NGUI clicks through SendMessage or simulated taps and drags, and advances
 * time with Host. Btn makes hidden buttons, and their active state, collider and alpha tween show
 * when a panel has shown one, made it clickable or faded it out.
 */
using Solmevex;
using UnityEngine;
using Xunit;

public class MenuTests {
	// An NGUI button, hidden until shown: its collider off, its alpha tween (0 to 1, 0.5 s) idle; OnClick runs `click`.
	static GameObject Btn (EventDelegate.Callback click = null) {
		var go = new GameObject("Button");
		go.AddComponent<BoxCollider>().enabled = false;
		var t = go.AddComponent<TweenAlpha>();
		// The tween starts disabled, so the button stays unseen until a panel plays it.
		t.from = 0; t.duration = 0.5f; t.enabled = false;
		if (click != null) EventDelegate.Add(go.AddComponent<UIButton>().onClick, click);
		return go;
	}

	static float Alpha (GameObject go) {
		return go.GetComponent<TweenAlpha>().value;
	}

	[Fact]
	public void MainPanelIntroShowsCassetteLogoAndButtonsInTurnThenHidesAndShows () {
		MainPanel m = null;
		Play.Scene(() => {
			m = Play.Add<MainPanel>();
			m.casetteSprite = Btn(); m.logoSprite = Btn();
			m.musicPlayerButton = Btn(); m.creditsButton = Btn();
			m.levelSelectorButton = Btn(() => m.Hide());
		});
		GameObject level = m.levelSelectorButton, credits = m.creditsButton;
		// The intro shows about one item every half second: the cassette by 0.25 s, the logo by
		// 0.75 s, the level and music buttons by 1.25 s, credits by 1.75 s. A button's collider is
		// enabled only half a second after the button appears.
		Host.Seconds(0.25f);
		Assert.True(m.casetteSprite.activeSelf);
		Assert.False(m.logoSprite.activeSelf);
		Host.Seconds(0.5f);
		Assert.True(m.logoSprite.activeSelf);
		Assert.False(level.activeSelf);
		Host.Seconds(0.5f);
		Assert.True(level.activeSelf && m.musicPlayerButton.activeSelf);
		Assert.False(level.collider.enabled || credits.activeSelf);
		Host.Seconds(0.5f);
		Assert.True(level.collider.enabled && credits.activeSelf);
		Host.Seconds(0.5f);
		Assert.True(credits.collider.enabled);
		// Hide turns every collider off at once and fades the items to alpha 0 within 0.6 s; Show
		// fades them back to 1 and re-enables the colliders.
		level.SendMessage("OnClick");
		Assert.False(credits.collider.enabled || level.collider.enabled);
		Host.Seconds(0.6f);
		Assert.Equal(0f, Alpha(m.logoSprite));
		Assert.Equal(0f, Alpha(credits));
		m.Show();
		Host.Seconds(0.6f);
		Assert.Equal(1f, Alpha(m.casetteSprite));
		Assert.True(credits.collider.enabled);
	}

	[Fact]
	public void LevelSelectorFitsTheScreenSlidesInAndDragsItsListBackOnHide () {
		LevelSelectorPanel s = null; UIScrollView list = null; GameObject back = null;
		Play.Scene(() => {
			Host.SetScreenSize(800, 600);
			s = Play.Add<LevelSelectorPanel>();
			var slide = s.gameObject.AddComponent<TweenPosition>();
			slide.duration = 0.5f; slide.enabled = false;
			list = Play.Add<UIScrollView>();
			list.transform.parent = s.transform;
			list.transform.localPosition = new Vector3(-300, 0, 0);
			list.GetComponent<UIPanel>().clipOffset = new Vector2(300, 0);
			list.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, 1280, 720);
			s.levelSelectorScrollView = list;
			s.levelSelectorBackButton = back = Btn(() => s.Hide());
			back.SetActive(false);
		});
		Host.Frame();
		// On the 800 × 600 screen the panel rests at x 960 and the clip width becomes 960, which
		// equals 720 × 800 / 600.
		Assert.True(s.transform.position == new Vector3(960, 0, 0));
		Assert.Equal(960f, list.GetComponent<UIPanel>().baseClipRegion.z);
		// Show slides the panel to the origin over 0.5 s, shows the back button only when the
		// slide ends, and enables its collider later.
		s.Show();
		Host.Seconds(0.4f);
		Assert.False(back.activeSelf);
		Host.Seconds(0.2f);
		Assert.True(s.transform.position == Vector3.zero && back.activeSelf);
		Host.Seconds(0.6f);
		Assert.True(back.collider.enabled);
		// Hide disables the back button at once, slides the panel back to 960, and returns the
		// list from -300 and its clip offset from 300 to 0.
		back.SendMessage("OnClick");
		Assert.False(back.collider.enabled);
		Host.Seconds(0.6f);
		Assert.True(s.transform.position == new Vector3(960, 0, 0));
		Assert.Equal(0f, list.transform.localPosition.x, 3);
		Assert.Equal(0f, list.GetComponent<UIPanel>().clipOffset.x, 3);
	}

	[Fact]
	public void CreditsAndFeedbackPanelsShowAndHide () {
		CreditsPanel c = null; FeedbackPanel f = null; GameObject open = null, back = null;
		Play.Scene(() => {
			c = Play.Add<CreditsPanel>();
			c.creditsBackButton = back = Btn(() => c.OnCreditsBackButtonPressed());
			back.transform.parent = c.transform;
			c.gameObject.SetActive(false);
			open = Btn(() => c.OnCreditsButtonPressed());
			f = Play.Add<FeedbackPanel>();
			f.gameObject.SetActive(false);
		});
		// Opening the credits activates the panel and fades in the back button, which is clickable
		// within 0.6 s; going back hides the panel and drops the button's alpha to 0 at once.
		open.SendMessage("OnClick");
		Assert.True(c.gameObject.activeSelf);
		Host.Seconds(0.6f);
		Assert.True(back.collider.enabled);
		Assert.Equal(1f, Alpha(back));
		back.SendMessage("OnClick");
		Assert.False(c.gameObject.activeSelf || back.collider.enabled);
		Assert.Equal(0f, Alpha(back));
		// The feedback panel just toggles its game object.
		f.Show();
		Assert.True(f.gameObject.activeSelf);
		f.Hide();
		Assert.False(f.gameObject.activeSelf);
	}

	[Fact]
	public void MusicPlayerPlaysPausesWrapsAndMovesOnWhenATrackEnds () {
		MusicPlayer m = null;
		var clips = new AudioClip[3];
		Play.Scene(() => {
			m = Play.Add<MusicPlayer>();
			m.audioSource = m.gameObject.AddComponent<AudioSource>();
			m.trackTitleLabel = Play.Add<UILabel>();
			m.trackCounter = Play.Add<MusicPlayerTrackCounter>();
			m.trackCounter.label = Play.Add<UILabel>();
			m.playPauseButton = Play.Add<MusicPlayerPlayPauseButton>();
			m.playPauseButton.playButton = new GameObject();
			m.playPauseButton.pauseButton = new GameObject();
			m.tracks = new MusicPlayer.Track[3];
			for (int i = 0; i < 3; i++) {
				// Each clip holds 44100 samples at 44100 Hz, so it lasts 1 s.
				clips[i] = AudioClip.Create("T" + i, 44100, 1, 44100, false, false);
				m.tracks[i] = new MusicPlayer.Track { title = "T" + i, audioClip = clips[i] };
			}
		});
		AudioSource a = m.audioSource;
		GameObject pause = m.playPauseButton.pauseButton;
		Host.Frame();
		Assert.Equal("T0", m.trackTitleLabel.text);
		Assert.False(pause.activeSelf);
		// Pausing after 0.5 s leaves track 0 part-way. PreviousTrack then wraps from track 0 to
		// track 2, shown 1-based as "3", without starting playback.
		m.PlayPause();
		Host.Seconds(0.5f);
		m.PlayPause();
		Assert.False(a.isPlaying || pause.activeSelf);
		m.PreviousTrack();
		Assert.Equal("T2", m.trackTitleLabel.text);
		Assert.Equal("3", m.trackCounter.label.text);
		Assert.False(a.isPlaying);
		// NextTrack wraps to track 0, and playing resumes it at 0.5 s. After 0.6 s more the 1 s
		// clip has ended, and the player moves to track 1 by itself.
		m.NextTrack();
		m.PlayPause();
		Assert.True(a.isPlaying && a.clip == clips[0] && pause.activeSelf);
		Assert.Equal(0.5f, a.time, 2);
		Host.Seconds(0.6f);
		Assert.Equal("T1", m.trackTitleLabel.text);
		Assert.True(a.isPlaying && a.clip == clips[1]);
		Host.Seconds(0.2f);
		// Changing track while paused and then playing starts track 2 from time 0.
		m.PlayPause(); m.NextTrack(); m.PlayPause();
		Assert.True(a.isPlaying && a.clip == clips[2]);
		Assert.Equal(0f, a.time);
	}

	/// <summary>
	/// A drag: press at from, move dx pixels right, release back at from, each on its own frame.
	/// </summary>
	static void Drag (Vector3 from, float dx) {
		Host.SetMouse(from, true); Host.Frame();
		Host.SetMouse(from + new Vector3(dx, 0, 0), true); Host.Frame();
		Host.SetMouse(from, false); Host.Frame();
	}

	[Fact]
	public void SealButtonDragsWithinItsEndsMovesLinkedButtonsAndSnaps () {
		Puzzles_SealButton a = null, b = null;
		Play.Scene(() => {
			Play.TopCamera();
			a = Play.Cube("A", Vector3.zero, Vector3.one).AddComponent<Puzzles_SealButton>();
			b = Play.Cube("B", new Vector3(0, 0, 3), Vector3.one).AddComponent<Puzzles_SealButton>();
			// B is in A's influencedButtons, so dragging A carries B with it.
			a.influencedButtons = new[] { b };
		});
		// 100 px right moves both by 0.3, nearer the right end.
		Drag(Play.Screen(Vector3.zero), 100);
		Assert.Equal(0.55f, a.transform.localPosition.x);
		Assert.Equal(0.55f, b.transform.localPosition.x);
		Assert.Equal(2, b.currentState);
		// 500 px left stops A at its left end, and B does not follow past it.
		Drag(Play.Screen(a.transform.position), -500);
		Assert.Equal(-0.55f, a.transform.localPosition.x);
		Assert.Equal(0, a.currentState);
		Assert.Equal(2, b.currentState);
	}

	[Fact]
	public void SwitchesShowTheirObjectWithItsCaptionOrToggleIt () {
		var go = new GameObject[3];
		Play.Scene(() => {
			Play.TopCamera();
			var m = Play.Add<GameObjectSwitch_Manager>();
			for (int i = 0; i < 3; i++) {
				go[i] = new GameObject();
				var s = Play.Cube("Switch", new Vector3(3 * i, 0, 0), Vector3.one).AddComponent<GameObjectSwitch>();
				s.transform.parent = m.transform;
				s.target = go[i]; s.message = "M" + i;
				s.sendOnStart = i == 0;
				s.replace = i < 2;
			}
			m.visibleObject = go[1];
		});
		// After one frame the sendOnStart switch has shown go[0], replaced the manager's visible
		// go[1] and put up its caption.
		Host.Frame();
		Assert.True(go[0].activeSelf && !go[1].activeSelf);
		Assert.Contains("M0", Host.labels);
		// The replacing switch at x 3 swaps go[0] for go[1]. The switch at x 6 does not replace,
		// so it only toggles go[2] off, since go[2] starts active, and go[1] stays shown.
		Host.Tap(Play.Screen(new Vector3(3, 0, 0)));
		Assert.True(!go[0].activeSelf && go[1].activeSelf);
		Assert.Contains("M1", Host.labels);
		Host.Tap(Play.Screen(new Vector3(6, 0, 0)));
		Assert.True(go[1].activeSelf && !go[2].activeSelf);
		Assert.Contains("M1", Host.labels);
	}

	[Fact]
	public void ClosableLightHidesItsObjectsWhilePressed () {
		var glow = new GameObject[1];
		Play.Scene(() => {
			Play.TopCamera();
			glow[0] = new GameObject("Glow");
			Play.Cube("Lamp", Vector3.zero, Vector3.one).AddComponent<ClosableLight>().ObjectsToShutDown = glow;
		});
		// Pressing on the lamp turns its objects off for as long as the mouse is held.
		Host.SetMouse(Play.Screen(Vector3.zero), true);
		Host.Frame();
		Assert.False(glow[0].activeSelf);
		// Released off the lamp.
		Host.SetMouse(Play.Screen(new Vector3(5, 0, 0)), false);
		Host.Frame();
		Assert.True(glow[0].activeSelf);
	}

	[Fact]
	public void TapPlaysTweensTogglesObjectsASoundAndItsParticles () {
		PlayEffectsOnTap e = null; AudioSource sfx = null; GameObject on = null, off = null;
		var ps = new ParticleSystem[2];
		Play.Scene(() => {
			Play.TopCamera();
			sfx = Play.Add<AudioSource>();
			sfx.gameObject.AddComponent<AudioManager>();
			e = Play.Add<BoxCollider>("Shell").gameObject.AddComponent<PlayEffectsOnTap>();
			var t = e.gameObject.AddComponent<TweenAlpha>();
			t.from = 0; t.enabled = false;
			on = new GameObject(); on.SetActive(false); off = new GameObject();
			e.activateOnTap = new[] { on }; e.deactivateOnTap = new[] { off };
			e.audioClips = new[] { AudioClip.Create("Ping", 44100, 1, 44100, false, false) };
			for (int i = 0; i < 2; i++) (ps[i] = Play.Add<ParticleSystem>()).Stop();
			e.particleSystems = ps;
			e.particlePlayMode = PlayEffectsOnTap.ParticlePlayMode.SyncIndexesWithSoundEffects;
		});
		// One tap plays the alpha tween, which is part-way after 0.5 s, swaps the on and off
		// objects, and plays the clip on the AudioManager's source.
		Host.Tap(Play.Screen(Vector3.zero));
		Host.Seconds(0.5f);
		Assert.InRange(Alpha(e.gameObject), 0.4f, 0.71f);
		Assert.True(on.activeSelf && !off.activeSelf && sfx.isPlaying);
		// The one clip has index 0, so the first system plays.
		Assert.True(ps[0].isPlaying && !ps[1].isPlaying);
	}

	[Fact]
	public void TapParticleModesPlayAllOneOrNoneWithoutASound () {
		PlayEffectsOnTap e = null;
		var ps = new ParticleSystem[2];
		Play.Scene(() => {
			Play.TopCamera();
			Play.Add<AudioSource>().gameObject.AddComponent<AudioManager>();
			e = Play.Add<BoxCollider>().gameObject.AddComponent<PlayEffectsOnTap>();
			for (int i = 0; i < 2; i++) ps[i] = Play.Add<ParticleSystem>();
			e.particleSystems = ps;
		});
		var modes = new[] { PlayEffectsOnTap.ParticlePlayMode.PlayAllInArray, PlayEffectsOnTap.ParticlePlayMode.PlayOneRandomly, PlayEffectsOnTap.ParticlePlayMode.SyncIndexesWithSoundEffects };
		// Both systems are stopped first, so the count reflects only this tap: PlayAllInArray
		// plays 2, PlayOneRandomly 1, and sync mode 0 since there are no clips, matching 2 - i.
		for (int i = 0; i < 3; i++) {
			foreach (var p in ps) p.Stop();
			e.particlePlayMode = modes[i];
			Host.Tap(Play.Screen(Vector3.zero));
			Assert.Equal(2 - i, System.Array.FindAll(ps, p => p.isPlaying).Length);
		}
	}
}
