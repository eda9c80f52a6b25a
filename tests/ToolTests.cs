/*
 * Smaller tools and effects are checked one per test. Each test builds a scene, advances Host
 * time, and compares transforms, render or quality settings, materials or volume with values
 * worked out from the set-up. Interp and HeroAt share the camera-blend rig: the movement
 * controller stays inactive until the scene is built, and then its character is moved along x. The
 * quality and level-loading tests reset Host and register their own scenes before loading level 0.
 */
using Pathfinding;
using Solmevex;
using UnityEngine;
using Xunit;

public class ToolTests {
	static Material Mat () { return new Material((Shader)null); }
	/// <summary>
	/// Passes when the two vectors differ by less than 0.01 in length, and the message shows both
	/// values on failure.
	/// </summary>
	static void Near (Vector3 e, Vector3 a) { Assert.True((e - a).magnitude < .01f, e + " != " + a); }
	/// <summary>
	/// Only r, g and b are compared, so alpha is ignored.
	/// </summary>
	static void Near (Color e, Color a) { Near(new Vector3(e.r, e.g, e.b), new Vector3(a.r, a.g, a.b)); }

	// The view camera blends toward a close camera at (0, 10, 0) with fov 30 as the hero nears the focus at (10, 0, 0).
	static Camera Interp (Camera_Interpolate.Mode mode) {
		Camera cam = null; GameObject mv = null;
		Play.Scene(() => {
			Host.AddResource("Controls_CharacterMovement/Solmevex (Character)", new GameObject("Hero"));
			new GameObject("Casette").tag = "Casette";
			// The controls object is built inactive and switched on only after the scene exists.
			// Its components therefore wake up once the hero resource, the Casette tag and both
			// cameras are in place.
			mv = new GameObject("Controls"); mv.SetActive(false); mv.tag = "Controls_CharacterMovement";
			var m = mv.AddComponent<Controls_CharacterMovement>(); m.ghostCharacter = new GameObject("Ghost"); m.enabled = false;
			var close = Play.Add<Camera>("Close"); close.enabled = false; close.transform.position = new Vector3(0, 10, 0); close.fieldOfView = 30;
			cam = Play.Add<Camera>("View");
			var ci = cam.gameObject.AddComponent<Camera_Interpolate>();
			ci.focus = new GameObject("Focus"); ci.focus.transform.position = new Vector3(10, 0, 0);
			ci.targetCamera = close; ci.maximumDistance = 10; ci.filter = 1; ci.mode = mode; ci.axis = Camera_Interpolate.Axis.X;
		});
		mv.SetActive(true);
		Host.Frame();
		return cam;
	}

	static void HeroAt (float x) {
		// Moves the character held by the shared movement controller, then runs one frame so the
		// camera can follow.
		Controls_CharacterMovement.shared.character.transform.position = new Vector3(x, 0, 0);
		Host.Frame();
	}

	/// <summary>
	/// At x 0 the hero is 10 from the focus, and the view keeps its own place and fov 60. At x 7 it
	/// is 3 away, which gives a blend of 1 - 3/10 = 0.7. That puts the camera at y 0.7 × 10 = 7
	/// with fov 60 - 0.7 × 30 = 39. Camera_Environment.Apply then copies its fog and shadow
	/// distances into RenderSettings and QualitySettings.
	/// </summary>
	[Fact]
	public void CameraBlendsTowardTargetNearFocus () {
		Camera cam = Interp(Camera_Interpolate.Mode.Absolute);
		Near(Vector3.zero, cam.transform.position); Assert.Equal(60f, cam.fieldOfView);
		HeroAt(7);
		Near(new Vector3(0, 7, 0), cam.transform.position); Assert.Equal(39f, cam.fieldOfView, 3);
		var env = cam.gameObject.AddComponent<Camera_Environment>(); env.fogStartDistance = 5; env.fogEndDistance = 50; env.shadowDistance = 40;
		env.Apply();
		Assert.Equal(5f, RenderSettings.fogStartDistance); Assert.Equal(50f, RenderSettings.fogEndDistance); Assert.Equal(40f, QualitySettings.shadowDistance);
	}

	/// <summary>
	/// At x 4 the hero is 6 short of the focus, a blend of 0.4, so the fov is 60 - 0.4 × 30 = 48.
	/// At x 13 it is 3 past the focus, and Directional gives the full close camera. Distance alone
	/// would give 0.7 there.
	/// </summary>
	[Fact]
	public void DirectionalCameraCountsOnlyTheNearSide () {
		Camera cam = Interp(Camera_Interpolate.Mode.Directional);
		HeroAt(4);
		Assert.Equal(48f, cam.fieldOfView, 3);
		HeroAt(13);
		Near(new Vector3(0, 10, 0), cam.transform.position); Assert.Equal(30f, cam.fieldOfView, 3);
	}

	/// <summary>
	/// After 0.3 s the levitating, spinning and flickering objects each lie within a band around
	/// their expected motion. OnPress(false) leaves the eye at z 0, while OnPress(true) turns it to
	/// 90 within half a second.
	/// </summary>
	[Fact]
	public void SmallMotionsAndBlink () {
		Levitate lev = null; Spin spin = null; Material glow = Mat(); TweenRotation eye = null; CasetteBlinking cas = null;
		Play.Scene(() => {
			lev = Play.Add<Levitate>(); lev.amount = 1;
			spin = Play.Add<Spin>(); spin.axis = Spin.Axis.X;
			var g = Play.Add<Glow_Flicker>(); g.glowMaterial = glow; g.scale = 2;
			eye = Play.Add<TweenRotation>("Eye"); eye.to = new Vector3(0, 0, 90); eye.enabled = false;
			cas = Play.Add<CasetteBlinking>(); cas.eyes = new[] { eye };
		});
		cas.gameObject.SendMessage("OnPress", false);
		Host.Seconds(.3f);
		Assert.InRange(lev.transform.position.y, 4f, 5.5f); Assert.Equal(0f, lev.transform.position.x);
		Assert.InRange(spin.transform.eulerAngles.x, 17f, 21f); Assert.Equal(0f, spin.transform.eulerAngles.y);
		Assert.InRange(glow.GetFloat("_Scale"), 1.95f, 2.05f);
		Assert.Equal(0f, eye.transform.eulerAngles.z);
		cas.gameObject.SendMessage("OnPress", true);
		Host.Seconds(.5f);
		Assert.Equal(90f, eye.transform.eulerAngles.z, 2);
	}

	/// <summary>
	/// The 20×2×20 cube gives "_WaterTop" 1 and "_WaterDepth" 2. Dragging from its centre to screen
	/// point (400, 450) and letting go raises the top to 11. After the camera moves, the material's
	/// view matrix matches the new one on the next frame.
	/// </summary>
	[Fact]
	public void WaterDraggedByMouseUpdatesMaterials () {
		Material m = Mat(); Camera cam = null;
		Play.Scene(() => {
			cam = Play.TopCamera();
			var water = Play.Cube("Water", Vector3.zero, new Vector3(20, 2, 20));
			var w = water.AddComponent<Render_Water>(); w.waterMaterials = new[] { m }; w.waterColor = Color.red; w.waterProjectionCamera = cam;
			var t = water.AddComponent<Render_Water_Touch_Controls>(); t.topPosition = 20; t.bottomPosition = -20;
		});
		Host.Frame();
		Assert.Equal(Color.red, m.GetColor("_WaterColor")); Assert.Equal(1f, m.GetFloat("_WaterTop")); Assert.Equal(2f, m.GetFloat("_WaterDepth"));
		Host.SetMouse(Play.Screen(Vector3.zero), true); Host.Frame();
		Host.SetMouse(new Vector3(400, 450, 0), true); Host.Frame();
		Host.SetMouse(new Vector3(400, 450, 0), false); Host.Frames(2);
		Assert.Equal(11f, m.GetFloat("_WaterTop"));
		cam.transform.position = new Vector3(0, 60, 0); Host.Frame();
		Assert.Equal(cam.worldToCameraMatrix, m.GetMatrix("_WaterViewMatrix"));
	}

	/// <summary>
	/// On the first boot, a 60 fps frame is shown as 16.7 ms (1000/60). About four seconds in, the
	/// game moves to MainMenu at quality 5 and stores 5 in PlayerPrefs. A later boot with a stored
	/// 1 reaches MainMenu in one frame at quality level 1.
	/// </summary>
	[Fact]
	public void QualityMeasuredOnceThenReused () {
		Host.Reset();
		Host.AddScene("Boot", () => {
			var f = Play.Add<FPSCounter>(); f.debugMode = true;
			Play.Add<AdaptiveQualitySetting_Android>().fps = f;
		});
		Host.AddScene("MainMenu", () => {});
		Application.LoadLevel(0);
		Host.Seconds(3);
		Assert.Contains("16.7 ms (60 fps)", Host.labels);
		Host.Seconds(1.1f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(5, QualitySettings.GetQualityLevel()); Assert.Equal(5, PlayerPrefs.GetInt("QualityLevel"));
		PlayerPrefs.SetInt("QualityLevel", 1);
		Application.LoadLevel(0); Host.Frame();
		Assert.Equal("MainMenu", Application.loadedLevelName); Assert.Equal(1, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void SlowQualityAdaptsObjectsAndDropsAntialias () {
		// Level 2 is treated as slow and level 3 is not. At 2 the cheap object is turned on, the
		// rich one off, and AntialiasingAsPostEffect is removed from the camera; at 3 the opposite
		// holds. Each pass builds a fresh scene after setting the level.
		foreach (int q in new[] { 2, 3 }) {
			QualitySettings.SetQualityLevel(q, false);
			GameObject on = null, off = null; Camera cam = null;
			Play.Scene(() => {
				cam = Play.TopCamera(); cam.gameObject.AddComponent<AntialiasingAsPostEffect>();
				on = new GameObject("Cheap"); on.SetActive(false); off = new GameObject("Rich");
				var a = Play.Add<Tools_AdaptiveObjects>(); a.enableOnSlowDevices = new[] { on }; a.disableOnSlowDevices = new[] { off };
				Play.Add<Tools_AntiAlias>();
			});
			Host.Frame();
			bool slow = q == 2;
			Assert.Equal(slow, on.activeSelf); Assert.Equal(!slow, off.activeSelf);
			Assert.Equal(slow, cam.GetComponent<AntialiasingAsPostEffect>() == null);
		}
	}

	static Tools_Fog_Sample Sample (Vector3 p, Color c) {
		var s = Play.Add<Tools_Fog_Sample>(); s.transform.position = p; s.color = c; return s;
	}

	/// <summary>
	/// Turned 30 of the 90 degrees from the forward sample toward the right one, the fog is red
	/// lerped a third of the way to blue, and the background copies it. At -30 it blends toward the
	/// left sample's green instead.
	/// </summary>
	[Fact]
	public void FogBlendsBetweenNearestSamples () {
		Camera cam = null;
		Play.Scene(() => {
			cam = Play.TopCamera(); cam.transform.rotation = Quaternion.Euler(0, 30, 0);
			Play.Add<Tools_Fog>().fogSamples = new[] { Sample(Vector3.forward, Color.red), Sample(Vector3.right, Color.blue), Sample(Vector3.left, Color.green) };
		});
		Host.Frame();
		Near(Color.Lerp(Color.red, Color.blue, 1 / 3f), RenderSettings.fogColor); Assert.Equal(RenderSettings.fogColor, cam.backgroundColor);
		cam.transform.rotation = Quaternion.Euler(0, -30, 0); Host.Frame();
		Near(Color.Lerp(Color.red, Color.green, 1 / 3f), cam.backgroundColor);
	}

	/// <summary>
	/// SetShaderColorToFogColor writes the green fog into "_RimColor" during scene building, before
	/// any frame runs. Tools_Animation_Fog applies its distances again on later frames, so the
	/// change to 90 shows after one frame. A Tool_rendersettings added later overrides fog and
	/// ambient on the next frame.
	/// </summary>
	[Fact]
	public void RenderSettingsToolsApplyFogAndAmbient () {
		RenderSettings.fogColor = Color.green;
		Material m = Mat(); Tools_Animation_Fog anim = null;
		Play.Scene(() => {
			Play.Cube("Rim", Vector3.zero, Vector3.one).AddComponent<SetShaderColorToFogColor>().renderer.sharedMaterial = m;
			anim = Play.Add<Tools_Animation_Fog>(); anim.fogStartDistance = 7; anim.fogEndDistance = 70;
			Play.Add<scene2rendersettings>();
		});
		Assert.Equal(Color.green, m.GetColor("_RimColor"));
		Host.Frame();
		Assert.Equal(new Color(.8f, .8f, .8f, 254f), RenderSettings.ambientLight); Assert.Equal(7f, RenderSettings.fogStartDistance);
		anim.fogEndDistance = 90; Host.Frame();
		Assert.Equal(90f, RenderSettings.fogEndDistance);
		var t = Play.Add<Tool_rendersettings>(); t.fogStartDistance = 1; t.fogEndDistance = 2; t.FColor = Color.red; t.AmbColor = Color.blue;
		Host.Frame();
		Assert.Equal(1f, RenderSettings.fogStartDistance); Assert.Equal(2f, RenderSettings.fogEndDistance);
		Assert.Equal(Color.red, RenderSettings.fogColor); Assert.Equal(Color.blue, RenderSettings.ambientLight);
	}

	/// <summary>
	/// Afterwards the camera holds a single AmplifyColorEffect carrying the tool's blend .25, LUT
	/// and volumes in place of its own .9.
	/// </summary>
	[Fact]
	public void LutSettingsMoveOntoMainCamera () {
		Camera cam = null; var lut = new Texture();
		Play.Scene(() => {
			cam = Play.TopCamera(); cam.gameObject.AddComponent<AmplifyColorEffect>().BlendAmount = .9f;
			var e = Play.Add<Tools_LUT>().gameObject.AddComponent<AmplifyColorEffect>(); e.BlendAmount = .25f; e.LutTexture = lut; e.UseVolumes = true;
		});
		Host.Frame();
		var fx = Assert.Single(cam.GetComponents<AmplifyColorEffect>());
		Assert.Equal(.25f, fx.BlendAmount); Assert.Same(lut, fx.LutTexture); Assert.True(fx.UseVolumes);
	}

	/// <summary>
	/// An offset of (1,1) reads back as (0,0), while (.25,0) reads back unchanged. The alpha on b
	/// goes from 1 to .5 one frame after it is set. Apply then colours every listed material red,
	/// including b, which the alpha tool also uses.
	/// </summary>
	[Fact]
	public void MaterialToolsWriteSharedMaterials () {
		Material a = Mat(), b = Mat(), c = Mat(); Tools_Material_Offset off = null; Material_Main_Color_Alpha alpha = null; MaterialColorGroup grp = null;
		Play.Scene(() => {
			off = Play.Cube("Belt", Vector3.zero, Vector3.one).AddComponent<Tools_Material_Offset>(); off.renderer.sharedMaterial = a; off.offset = new Vector2(1, 1);
			alpha = Play.Cube("Ghost", Vector3.zero, Vector3.one).AddComponent<Material_Main_Color_Alpha>(); alpha.renderer.sharedMaterial = b;
			grp = Play.Add<MaterialColorGroup>(); grp.color = Color.red; grp.materials = new[] { b, c };
		});
		Host.Frame();
		Assert.Equal(Vector2.zero, a.mainTextureOffset); Assert.Equal(1f, b.color.a);
		off.offset = new Vector2(.25f, 0); alpha.alpha = .5f; Host.Frame();
		Assert.Equal(new Vector2(.25f, 0), a.mainTextureOffset); Assert.Equal(.5f, b.color.a);
		grp.Apply();
		Assert.Equal(Color.red, b.color); Assert.Equal(Color.red, c.color);
	}

	/// <summary>
	/// Each binding writes the source's angular velocity times multiplier plus add onto its axis:
	/// 40 × 0.5 + 10 = 30 on the needle's y, and 40 × 1 = 40 on the dial's z.
	/// </summary>
	[Fact]
	public void BoundRotationFollowsSpinSpeed () {
		Rigidbody src = null; Transform dst = null, dial = null;
		Play.Scene(() => {
			src = Play.Add<Rigidbody>("Wheel"); dst = new GameObject("Needle").transform;
			var b = Play.Add<Tools_Bind_Rotation_Axes>(); b.sourceRigidbody = src; b.targetTransform = dst;
			b.targetAxis = Tools_Bind_Rotation_Axes.Axis.Y; b.multiplier = .5f; b.add = 10;
			var z = Play.Add<Tools_Bind_Rotation_Axes>(); z.sourceRigidbody = src; z.targetTransform = dial = new GameObject("Dial").transform;
			z.targetAxis = Tools_Bind_Rotation_Axes.Axis.Z; z.multiplier = 1;
		});
		src.angularVelocity = new Vector3(0, 40, 0);
		Host.Frame();
		Assert.Equal(30f, dst.eulerAngles.y, 0);
		Assert.Equal(40f, dial.eulerAngles.z, 0);
	}

	/// <summary>
	/// The object's forward first points up and back at 45 degrees, then along +x once the camera
	/// is moved level with it to (50,0,50).
	/// </summary>
	[Fact]
	public void TurnsToFaceCamera () {
		Transform t = null; Camera cam = null;
		Play.Scene(() => { cam = Play.TopCamera(); t = Play.Add<Tools_LookAtCamera>().transform; t.position = new Vector3(0, 0, 50); });
		Host.Frame();
		Near(new Vector3(0, .7071f, -.7071f), t.forward);
		cam.transform.position = new Vector3(50, 0, 50); Host.Frame();
		Near(Vector3.right, t.forward);
	}

	/// <summary>
	/// Volume is 0 after the first frame and only 0.125 a quarter of the way into the one-second
	/// fade. It is near 1 by 1.25 s.
	/// </summary>
	[Fact]
	public void MasterVolumeEasesIn () {
		AudioListener.volume = 1;
		Play.Scene(() => Play.Add<Tools_MasterVolume_FadeIn>().fadeInDuration = 1);
		Host.Frame();
		Assert.Equal(0f, AudioListener.volume);
		Host.Seconds(.25f);
		Assert.Equal(.125f, AudioListener.volume, 2);
		Host.Seconds(1);
		Assert.InRange(AudioListener.volume, .99f, 1f);
	}

	/// <summary>
	/// No frame runs, so everything below is in place right after scene building. A null entry does
	/// not stop `a` from being activated. Tools_Hide_On_Play disables only the renderer unless
	/// disableGameObjects is set.
	/// </summary>
	[Fact]
	public void PlayActivatesAndHidesTargets () {
		GameObject a = null, b = null, c = null, d = null;
		Play.Scene(() => {
			a = new GameObject("A"); a.SetActive(false); b = new GameObject("B"); b.SetActive(false);
			c = Play.Cube("C", Vector3.zero, Vector3.one); d = new GameObject("D");
			Play.Add<Activate_On_Play>().targets = new[] { a, null };
			Play.Add<Tools_Activate_On_Play>().targets = new[] { b };
			Play.Add<Tools_Hide_On_Play>().targets = new[] { c };
			var h = Play.Add<Tools_Hide_On_Play>(); h.targets = new[] { d }; h.disableGameObjects = true;
		});
		Assert.True(a.activeSelf); Assert.True(b.activeSelf);
		Assert.True(c.activeSelf); Assert.False(c.renderer.enabled); Assert.False(d.activeSelf);
	}

	[Fact]
	public void MotorPushesTowardTargetUpToMaxSpeed () {
		// Both motors head for the goal along x only and settle within 20 seconds at maxSpeed 5,
		// having moved more than 50 units.
		CharacterMotor m = null, fast = null;
		Play.Scene(() => {
			m = Play.Add<CharacterMotor>(); m.targetTransform = new GameObject("Goal").transform; m.targetTransform.position = new Vector3(1000, 5, 0);
			m.acceleration = 100; m.deceleration = 10; m.maxSpeed = 5;
			// Pushing harder than the drag can hold: the speed is capped at maxSpeed.
			fast = Play.Add<CharacterMotor>(); fast.targetTransform = m.targetTransform;
			fast.acceleration = 1000; fast.deceleration = 10; fast.maxSpeed = 5;
		});
		Host.Seconds(20);
		Assert.InRange(m.rigidbody.velocity.x, 4.9f, 5.05f); Assert.Equal(0f, m.rigidbody.velocity.z); Assert.True(m.transform.position.x > 50);
		Assert.InRange(fast.rigidbody.velocity.x, 4.9f, 5.05f);
	}

	/// <summary>
	/// With effectDuration 1, the particle system and the CFX_Demo_Translate on the same object are
	/// still running at 0.9 s and both stopped by 1.1 s. The random direction gives a y rotation
	/// between min 100 and max 200.
	/// </summary>
	[Fact]
	public void LoopedEffectStopsAndRandomDirTurns () {
		ParticleSystem ps = null; CFX_Demo_Translate tr = null; Transform dir = null;
		Play.Scene(() => {
			var fx = Play.Add<CFX_AutoStopLoopedEffect>(); fx.effectDuration = 1; ps = fx.particleSystem; tr = fx.gameObject.AddComponent<CFX_Demo_Translate>();
			var r = Play.Add<CFX_Demo_RandomDir>(); r.min = new Vector3(0, 100, 0); r.max = new Vector3(0, 200, 0); dir = r.transform;
		});
		Host.Seconds(.9f);
		Assert.True(ps.isPlaying); Assert.True(tr.enabled); Assert.InRange(dir.eulerAngles.y, 100f, 200f);
		Host.Seconds(.2f);
		Assert.False(ps.isPlaying); Assert.False(tr.enabled);
	}

	/// <summary>
	/// LoadNextLevel in scene 0 brings up scene 1 within one frame.
	/// </summary>
	[Fact]
	public void LoadNextLevelLoadsFollowingScene () {
		Host.Reset();
		Host.AddScene("Intro", () => Play.Add<LoadNextLevel>());
		Host.AddScene("Menu", () => {});
		Application.LoadLevel(0); Host.Frame();
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	/// <summary>
	/// The digest comes back as 32 lowercase hex digits.
	/// </summary>
	[Fact]
	public void Md5SumIsLowercaseHex () {
		Assert.Equal("900150983cd24fb0d6963f7d28e17f72", MD5Wrapper.Md5Sum("abc"));
	}

	/// <summary>
	/// An instance's GUID stays the same on a second read, while Instantiate gives the copy a
	/// different non-empty one.
	/// </summary>
	[Fact]
	public void ReferenceHelperCopyGetsOwnGuid () {
		UnityReferenceHelper a = null;
		Play.Scene(() => a = Play.Add<UnityReferenceHelper>());
		string g = a.GetGUID();
		var copy = (UnityReferenceHelper)Object.Instantiate(a);
		Assert.NotEmpty(g); Assert.Equal(g, a.GetGUID());
		Assert.NotEmpty(copy.GetGUID()); Assert.NotEqual(g, copy.GetGUID());
	}

	/// <summary>
	/// Twirl's 90 degrees reach the shader as π/2. Vortex packs the centre (.2, .6) with .4 and .4
	/// into one vector. Sepia's material is the last one Graphics was given.
	/// </summary>
	[Fact]
	public void ImageEffectsRenderThroughTheirMaterial () {
		TwirlEffect tw = null; VortexEffect vx = null; SepiaToneEffect sp = null;
		Play.Scene(() => {
			var cam = Play.TopCamera().gameObject;
			tw = cam.AddComponent<TwirlEffect>(); tw.angle = 90;
			vx = cam.AddComponent<VortexEffect>(); vx.center = new Vector2(.2f, .6f);
			sp = cam.AddComponent<SepiaToneEffect>();
		});
		Host.Frame();
		Assert.Equal(Mathf.PI / 2, tw.material.GetFloat("_Angle"), 4);
		Assert.Equal(new Vector4(.2f, .6f, .4f, .4f), vx.material.GetVector("_CenterRadius"));
		Assert.Same(sp.material, Graphics.lastMaterial);
	}

	/// <summary>
	/// On an 800×600 screen the texture is 300×300, half the screen height.
	/// </summary>
	[Fact]
	public void GuiTextureSizedToScreenHeight () {
		GUITexture t = null;
		Play.Scene(() => { Host.SetScreenSize(800, 600); t = Play.Add<SetTextureSizeToResolution>().guiTexture; });
		Assert.Equal(new Rect(150, 180, 300, 300), t.pixelInset);
	}

	/// <summary>
	/// Both bodies start at 0.1 along x. After one second the WaterPhysics body has moved about
	/// 0.1, while the plain one has moved less than 0.01.
	/// </summary>
	[Fact]
	public void WaterBodyKeepsDriftingAwake () {
		Rigidbody water = null, plain = null;
		Play.Scene(() => { water = Play.Add<WaterPhysics>().gameObject.AddComponent<Rigidbody>(); plain = Play.Add<Rigidbody>(); });
		water.velocity = plain.velocity = new Vector3(.1f, 0, 0);
		Host.Seconds(1);
		Assert.Equal(.1f, water.transform.position.x, 2); Assert.True(plain.transform.position.x < .01f);
	}
}
