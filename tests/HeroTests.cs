/*
 * Drives the hero's movement, path-finding, trigger pads and hero-related actors through a
 * simulated engine. Each test builds a scene through Level or Play.Scene, taps screen points
 * projected from world positions, and advances simulated time with Host. It then checks where the
 * ghost, the character and the animator ended up. Level fills the static hero, nav, state and
 * lists fields inside its scene builder, so Ghost and every helper that reads those fields need
 * Level to have run first in the same test.
 */
using System;
using Pathfinding;
using Pathfinding.Util;
using Solmevex;
using UnityEngine;
using Xunit;

public class HeroTests {
	static Controls_CharacterMovement hero;
	static Controls_PathFinding nav;
	static StateHandler state;
	static AC.ActionListManager lists;
	/// <summary>
	/// far lies in the floor's last triangle and home in its first. For home (-17, -2), x + z = -19
	/// is below the -15 of the diagonal from (-20, 5) to (-10, -5), so home is on the (-20, -5)
	/// corner's side.
	/// </summary>
	static Vector3 far = new Vector3(16, 0, 1), home = new Vector3(-17, 0, -2);
	// Centroids of the floor's first and last triangles: where taps at home and far end.
	static Vector3 homeNode = new Vector3(-16.666f, 0, -1.666f), farNode = new Vector3(16.666f, 0, 1.666f);

	/// <summary>
	/// Tests measure movement by this object, and check the character separately once it has had
	/// time to follow.
	/// </summary>
	static Transform Ghost { get { return hero.ghostCharacter.transform; } }

	// The hero's level: a 40 x 10 floor strip along x (two triangles per 10 units, a recast tile, layer NavMesh),
	// the controls with their tags, the hero prefab at home, a camera looking down.
	static void Level (Action build = null) {
		// Everything is created inside the builder so it exists when the scene loads; the second
		// afterwards lets components start up before any tap.
		Play.Scene(() => {
			Play.TopCamera();
			Host.SetLayerName(8, "NavMesh");
			Play.Add<AstarPath>();
			var floor = new GameObject("Floor");
			floor.layer = 8;
			// Five vertex pairs at x = -20, -10, 0, 10, 20, each at z = -5 and z = 5; the next
			// loop makes 4 quads × 6 indices = 24.
			var v = new Vector3[10];
			var t = new int[24];
			for (int i = 0; i < 5; i++) {
				v[2 * i] = new Vector3(-20 + 10 * i, 0, -5);
				v[2 * i + 1] = new Vector3(-20 + 10 * i, 0, 5);
			}
			for (int i = 0; i < 4; i++) {
				// Quad i is split into (2i, 2i+1, 2i+2) and (2i+1, 2i+3, 2i+2). For i = 0 the
				// first triangle is (-20,-5), (-20,5), (-10,-5), whose centroid (-16.666, -1.666)
				// is homeNode. For i = 3 the second is (10,5), (20,5), (20,-5), whose centroid is
				// farNode.
				int[] q = { 2 * i, 2 * i + 1, 2 * i + 2, 2 * i + 1, 2 * i + 3, 2 * i + 2 };
				q.CopyTo(t, 6 * i);
			}
			floor.AddComponent<MeshFilter>().mesh = new Mesh { vertices = v, triangles = t };
			var box = floor.AddComponent<BoxCollider>();
			// The box's top face is at y = 0, level with the mesh, so tap raycasts meet the floor
			// where the triangles are.
			box.center = new Vector3(0, -0.5f, 0);
			box.size = new Vector3(40, 1, 10);
			floor.AddComponent<Internal_NavMesh_Converter>();
			var prefab = new GameObject("Solmevex");
			prefab.transform.position = home;
			var animator = prefab.AddComponent<Animator>();
			animator.SetStateLength("Idle", 0);
			animator.SetStateLength("Bored", 2);
			animator.SetStateLength("Dance1", 1);
			var foot = Play.Cube("Foot", home, Vector3.one);
			// The PlayerFoot tag is what the stop and move pads filter on in
			// PlayerTriggersStopAndActOnTheHero.
			foot.tag = "PlayerFoot";
			foot.transform.parent = prefab.transform;
			Host.AddResource("Controls_CharacterMovement/Solmevex (Character)", prefab);
			new GameObject("Casette").tag = "Casette";
			hero = Play.Add<Controls_CharacterMovement>();
			hero.tag = "Controls_CharacterMovement";
			hero.ghostCharacter = new GameObject("Ghost");
			// One Marker object fills all three indicator fields; no test reads them.
			hero.pathPositionIndicator = hero.waypointDebugSphere = hero.lastWaypointDebugSphere = new GameObject("Marker");
			nav = Play.Add<Controls_PathFinding>();
			nav.tag = "Controls_PathFinding";
			nav.currentSeeker = nav.recastGraphSeeker = Play.Add<Seeker>();
			nav.pointGraphSeeker = Play.Add<Seeker>();
			var touches = Play.Add<Controls_Touches>();
			touches.tag = "Controls_Touches";
			// Tap raycasts hit only layer 8, the floor's NavMesh layer.
			touches.raycastingLayerMask = 1 << 8;
			state = Play.Add<StateHandler>();
			state.tag = "PersistentEngine";
			lists = Play.Add<AC.ActionListManager>();
			lists.tag = "GameEngine";
			Play.Add<Player_Sticks>().tag = "Player_Sticks";
			// build runs last, after every shared field is set, so it can change hero, nav, state
			// or lists before the level starts.
			if (build != null) build();
		});
		Host.Seconds(1);
	}

	/// <summary>
	/// Makes a trigger cube that accepts every layer; the tag, such as PlayerFoot, narrows which
	/// colliders count.
	/// </summary>
	static T Pad<T> (Vector3 at, Vector3 size, string tag = "") where T : Trigger {
		var t = Play.Cube("Pad", at, size).AddComponent<T>();
		t.GetComponent<Collider>().isTrigger = true;
		t.collisionMasking.layerMask = ~0;
		t.collisionMasking.tag = tag;
		return t;
	}

	static Vector3 TapAndWait (Vector3 at, float seconds) {
		Host.Tap(Play.Screen(at));
		Host.Seconds(seconds);
		return Ghost.position;
	}

	/// <summary>
	/// The ghost's position is compared with where it was before the tap, so a ghost that is
	/// already moving also counts as walking.
	/// </summary>
	static bool Walks (Vector3 to) {
		Vector3 at = Ghost.position;
		return TapAndWait(to, 0.3f) != at;
	}

	/// <summary>
	/// A tolerance of 0.05 units absorbs the rounding in the three-decimal centroids.
	/// </summary>
	static void Near (Vector3 expected, Vector3 actual) {
		Assert.True(Vector3.Distance(expected, actual) < 0.05f, "expected " + expected + ", got " + actual);
	}

	[Fact]
	public void TapWalksDoubleTapRunsIdleGetsBored () {
		Level();
		Animator animator = hero.characterAnimator;
		// At 1.5 s the ghost is still on its way, since the walk covers about 33 units; by 3 s it
		// stands at farNode.
		Assert.NotEqual(farNode, TapAndWait(far, 1.5f));
		Assert.True(animator.GetBool("IsWalking"));
		Assert.True(animator.GetFloat("Velocity") > 0.5f);
		Host.Seconds(1.5f);
		Near(farNode, Ghost.position);
		Assert.False(animator.GetBool("IsWalking"));
		// The character takes longer to arrive; by 6.5 s it is at farNode in Idle, and one more
		// idle second moves it to Bored.
		Host.Seconds(3.5f);
		Near(farNode, hero.character.transform.position);
		Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"));
		Host.Seconds(1);
		Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Bored"));
		// This tap and the next form a double tap, which runs home in 1.4 s against the roughly 3
		// s walk out.
		Host.Tap(Play.Screen(home));
		Near(homeNode, TapAndWait(home, 1.4f));
	}

	[Fact]
	public void ControlIsTakenAndGivenBack () {
		Level(() => {
			// The asserts after loading expect the level start to return to Normal and clear the
			// active lists; the disabled path-finding must not stop taps from walking.
			state.gameState = AC.GameState.Cutscene;
			nav.enabled = false;
			lists.activeLists.Add(Play.Add<AC.ActionList>());
			// A tap on this rock must not move the ghost.
			Play.Cube("Rock", new Vector3(0, 0, 3), Vector3.one);
		});
		Assert.Equal(AC.GameState.Normal, state.gameState);
		Assert.Empty(lists.activeLists);
		Assert.True(Walks(far));
		hero.TakeAwayControl();
		Assert.False(Walks(far));
		hero.GiveBackControl();
		Assert.True(Walks(home));
		// Stop halts the ghost where it is, so another 0.3 s brings no motion.
		hero.Stop();
		Vector3 at = Ghost.position;
		Host.Seconds(0.3f);
		Assert.Equal(at, Ghost.position);
		Assert.False(Walks(new Vector3(0, 0, 3)));
		state.gameState = AC.GameState.Cutscene;
		Assert.False(Walks(far));
	}

	[Fact]
	public void PlatformsSwitchGraphsAndFloodFill () {
		// With startOnPlatform, taps path over the point graph built below rather than over the
		// floor.
		Level(() => nav.startOnPlatform = true);
		var pg = AstarPath.active.astarData.pointGraph;
		// Nodes sit at x = -15, 0, 15, and only a–b is linked at first, so c is unreachable and a
		// tap at far leaves the ghost in place.
		GraphNode a = pg.AddNode((Int3)new Vector3(-15, 0, 0)), b = pg.AddNode((Int3)Vector3.zero), c = pg.AddNode((Int3)new Vector3(15, 0, 0));
		a.AddConnection(b); b.AddConnection(a);
		AstarPath.active.FloodFill();
		Assert.False(Walks(far));
		b.AddConnection(c); c.AddConnection(b);
		// FloodFillIfNeeded alone is expected to leave c unreachable; only
		// FloodFillConnectionsIfNeeded lets the tap reach c at (15, 0, 0).
		nav.FloodFillIfNeeded();
		Assert.False(Walks(far));
		nav.FloodFillConnectionsIfNeeded();
		Near(new Vector3(15, 0, 0), TapAndWait(far, 3));
		nav.ExitPlatforms();
		// Back on the floor, the tap at (-3, 1) falls in triangle (-10,5), (0,5), (0,-5), because
		// x + z = -2 exceeds that diagonal's -5. The ghost ends at its centroid (-10/3, 5/3).
		Near(new Vector3(-3.333f, 0, 1.666f), TapAndWait(new Vector3(-3, 0, 1), 3));
		nav.EnterPlatforms();
		// On the point graph again, a tap at (1, 0, 1) ends on b at the origin.
		Near(Vector3.zero, TapAndWait(new Vector3(1, 0, 1), 3));
	}

	[Fact]
	public void CutLinksOnTheWalkedPath () {
		Level(() => nav.startOnPlatform = true);
		var pg = AstarPath.active.astarData.pointGraph;
		var n = new GraphNode[4];
		var p = new Puzzles_Platform[4];
		for (int i = 0; i < 4; i++) {
			// Four nodes at x = -15, -5, 5, 15, chained both ways, each with its own platform and
			// stick.
			n[i] = pg.AddNode((Int3)new Vector3(-15 + 10 * i, 0, 0));
			if (i > 0) { n[i].AddConnection(n[i - 1]); n[i - 1].AddConnection(n[i]); }
			p[i] = Play.Add<Puzzles_Platform>();
			p[i].playerStick = new GameObject("Stick").transform;
		}
		AstarPath.active.FloodFill();
		TapAndWait(far, 0.85f);
		// 0.85 s into the walk toward far, cutting 0–1 and then 2–1 is expected to leave the ghost
		// parented to p[2]'s stick.
		hero.NodeConnectionBroken(n[0], n[1], p[0], p[1]);
		hero.NodeConnectionBroken(n[2], n[1], p[2], p[1]);
		Assert.Equal(p[2].playerStick, Ghost.parent);
		Host.Seconds(0.5f);
		// Cutting 2–3 ahead ends the walk on n[2] at (5, 0, 0), still on p[2].
		hero.NodeConnectionBroken(n[2], n[3], p[2], p[3]);
		Host.Seconds(1);
		Near(new Vector3(5, 0, 0), Ghost.position);
		Assert.Equal(p[2].playerStick, Ghost.parent);
		TapAndWait(home, 0.2f);
		// Heading home, cutting 1–0 ends the walk on n[1] at (-5, 0, 0).
		hero.NodeConnectionBroken(n[1], n[0], p[1], p[0]);
		Host.Seconds(2);
		Near(new Vector3(-5, 0, 0), Ghost.position);
	}

	[Fact]
	public void PlayerTriggersStopAndActOnTheHero () {
		Actor door = null;
		Level(() => {
			// The stop pad covers x 1 to 3 and the move pad covers x -9 to -7, both spanning the
			// floor's full depth.
			Pad<Trigger_Player_Stop>(new Vector3(2, 0, 0), new Vector3(2, 2, 10), "PlayerFoot");
			var move = Pad<Trigger_Player_Move>(new Vector3(-8, 0, 0), new Vector3(2, 2, 10), "PlayerFoot");
			// With offAction set to Nothing, leaving the move pad does not undo the door's
			// activation.
			move.triggering.offAction = Internal_Trigger.Triggering.Action.Nothing;
			door = Play.Add<Actor>("Door");
			door.visuals.visualObject = door.gameObject;
			door.activation.triggers = new Internal_Trigger[] { move };
		});
		// The walk toward far crosses the move pad, which activates the door, then halts at the
		// stop pad between x 1 and 6 instead of reaching far.
		float x = TapAndWait(far, 4).x;
		Assert.InRange(x, 1, 6);
		Near(Ghost.position, hero.character.transform.position);
		Assert.Equal(new Vector3(0, 1, 0), door.transform.position);
	}

	[Fact]
	public void ActorsSendTheHeroToTheirTarget () {
		Trigger walk = null, run = null;
		GameObject box = null;
		Level(() => {
			// The pads sit at z = 30, off the floor, and fire when the box is moved into them, not
			// the hero.
			walk = Pad<Trigger>(new Vector3(0, 0, 30), Vector3.one);
			run = Pad<Trigger>(new Vector3(10, 0, 30), Vector3.one);
			var move = Play.Add<Actor_PlayerMove>();
			move.activation.triggers = new Internal_Trigger[] { walk };
			move.target = new GameObject("Far").transform;
			move.target.position = far;
			var tap = Play.Add<Actor_Tap>();
			tap.activation.triggers = new Internal_Trigger[] { run };
			tap.target = new GameObject("Home").transform;
			tap.target.position = home;
			tap.run = true;
			box = Play.Cube("Box", new Vector3(-10, 0, 30), Vector3.one);
		});
		// The box on walk makes Actor_PlayerMove send the hero to far; on run, Actor_Tap runs it
		// home in the same 1.4 s as a double tap.
		box.transform.position = walk.transform.position;
		Host.Seconds(3);
		Near(farNode, Ghost.position);
		box.transform.position = run.transform.position;
		Host.Seconds(1.4f);
		Near(homeNode, Ghost.position);
	}

	[Fact]
	public void SolmevexAnimTakesControlUntilItEnds () {
		Trigger pad = null;
		GameObject box = null;
		Level(() => {
			pad = Pad<Trigger>(new Vector3(0, 0, 30), Vector3.one);
			var dance = Play.Add<Actor_Solmevex_Anim>();
			dance.visuals.visualObject = dance.gameObject;
			dance.activation.triggers = new Internal_Trigger[] { pad };
			dance.solmevexAnimation = Actor_Solmevex_Anim.SolmevexAnim.Dance1;
			box = Play.Cube("Box", new Vector3(10, 0, 30), Vector3.one);
		});
		// The hero is already walking when the box reaches the pad; two frames later Dance1 plays
		// and taps are ignored.
		TapAndWait(far, 0.3f);
		box.transform.position = pad.transform.position;
		Host.Frames(2);
		Assert.True(hero.characterAnimator.GetCurrentAnimatorStateInfo(0).IsName("Dance1"));
		Assert.False(Walks(far));
		// Dance1 lasts 1 s, so by now the animator is back in Idle and taps move the ghost again.
		Host.Seconds(0.8f);
		Assert.True(hero.characterAnimator.GetCurrentAnimatorStateInfo(0).IsName("Idle"));
		Assert.True(Walks(far));
	}

	[Fact]
	public void NavMeshSwitchTurnsMeshesAndLayersOver () {
		NavMesh_Switch sw = null;
		AC.NavigationMesh[] m = null;
		Play.Scene(() => {
			Host.SetLayerName(8, "NavMesh");
			// Two meshes: the first on layer 8 with its collider on, the second with its collider
			// off.
			m = new[] { Play.Cube("Mesh0", Vector3.zero, Vector3.one).AddComponent<AC.NavigationMesh>(), Play.Cube("Mesh1", Vector3.zero, Vector3.one).AddComponent<AC.NavigationMesh>() };
			m[0].gameObject.layer = 8;
			m[1].GetComponent<Collider>().enabled = false;
			sw = Play.Add<NavMesh_Switch>();
			sw.navMeshes = m;
			sw.currentNavMesh = m[0];
		});
		Host.Frame();
		// Switching to index 1 swaps the collider state and the layer between the meshes, and
		// leaves the time scale at 1.
		sw.gameObject.SendMessage("SwitchToNavMeshAtIndex", 1);
		Assert.False(m[0].GetComponent<Collider>().enabled);
		Assert.Equal(0, m[0].gameObject.layer);
		Assert.True(m[1].GetComponent<Collider>().enabled);
		Assert.Equal(8, m[1].gameObject.layer);
		Assert.Equal(m[1], sw.currentNavMesh);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void ConverterMakesTheMeshAWalkableTile () {
		Level();
		var nodes = AstarPath.active.astarData.recastGraph.nodes;
		// One node per triangle, 8 in all: node 0 is the first triangle, node 7 the last, and all
		// share one area.
		Assert.Equal(8, nodes.Count);
		Near(homeNode, (Vector3)nodes[0].position);
		Near(farNode, (Vector3)nodes[7].position);
		Assert.All(nodes, x => Assert.Equal(nodes[0].Area, x.Area));
	}

	[Fact]
	public void LockFreeStackPopsAllNewestFirst () {
		// PopAll returns the newest push with older ones chained through next, ending in null, and
		// leaves the stack empty.
		var stack = new LockFreeStack();
		Path a = new Path(), b = new Path();
		stack.Push(a);
		stack.Push(b);
		Path all = stack.PopAll();
		Assert.Same(b, all);
		Assert.Same(a, all.next);
		Assert.Null(a.next);
		Assert.Null(stack.PopAll());
	}
}
