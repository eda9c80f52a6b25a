// Stand-in for the engine's player loop. Host is the stand-in's own API through which tests and the start program drive the game:
//   public static float frameTime = 1f / 60f;                   Time.deltaTime of each frame (unscaled)
//   public static void Reset ();                                 destroys every object, clears scenes, resources, layer names, PlayerPrefs, Input; time and dspTime back to 0
//   public static void AddScene (string name, System.Action build); appends to the build list; index = order added; what build makes wakes once it returns
//   public static void AddResource (string path, Object asset);  what Resources.Load(path) returns (a GameObject becomes a prefab: out of the scene)
//   public static void SetLayerName (int layer, string name);    project layer names for LayerMask.NameToLayer / LayerToName
//   public static void SetScreenSize (int width, int height);
//   public static void SetMouse (Vector3 position, bool buttonDown); mouse button 0 state seen from the next frame on
//   public static void Frame ();                                 one player-loop frame
//   public static void Frames (int count);
//   public static void Seconds (float seconds);                  frames until that much unscaled time has passed
//   public static void Tap (Vector3 position);                   button down for one frame, then up for one frame
//   public static List<string> labels;                           GUI.Label texts drawn in the last frame
// Frame order: Start for new behaviours, fixed steps (FixedUpdate, rigidbodies, trigger messages, WaitForFixedUpdate),
// OnMouseDown/Drag/Up, Update, coroutines, Invoke, animation, LateUpdate, camera image effects, OnGUI, destroys, level load.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		public static float frameTime = 1f / 60f;
		public static List<string> labels = new List<string>();

		internal static bool inFrame, loading;
		internal static int frameCount;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> pendingDestroys = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal class Invocation { public MonoBehaviour owner; public string method; public double time; }
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static int pendingLevel = -1;
		static double fixedTime;
		static GameObject mouseDownObject;

		public static void Reset () {
			inFrame = true;
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) go.DestroyNow();
			inFrame = false;
			objects.Clear(); pendingDestroys.Clear(); coroutines.Clear(); invokes.Clear(); scenes.Clear(); resources.Clear(); labels.Clear();
			pendingLevel = -1; fixedTime = 0; frameCount = 0; mouseDownObject = null;
			LayerMask.names = new string[32];
			PlayerPrefs.values.Clear();
			Input.Reset();
			Time.Reset();
			AudioSettings.dsp = 0;
			Physics.touching.Clear();
			Application.loadedLevel = 0; Application.loadedLevelName = "";
		}

		public static void AddScene (string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		public static void AddResource (string path, Object asset) {
			resources[path] = asset;
			var go = asset as GameObject;
			if (go != null) foreach (GameObject g in go.Hierarchy(true)) objects.Remove(g);
		}

		public static void SetLayerName (int layer, string name) { LayerMask.names[layer] = name; }
		public static void SetScreenSize (int width, int height) { Screen.width = width; Screen.height = height; }
		public static void SetMouse (Vector3 position, bool buttonDown) { Input.nextPosition = position; Input.nextDown = buttonDown; }
		public static void Frames (int count) { for (int i = 0; i < count; i++) Frame(); }
		public static void Seconds (float seconds) {
			double end = Time.realtime + seconds - 1e-6;
			while (Time.realtime < end) Frame();
		}
		public static void Tap (Vector3 position) {
			SetMouse(position, true); Frame();
			SetMouse(position, false); Frame();
		}

		public static void Frame () {
			inFrame = true;
			frameCount++;
			Time.Advance(frameTime);
			AudioSettings.dsp += frameTime;
			Input.NextFrame();
			foreach (AudioSource a in Components<AudioSource>()) a.Advance(frameTime);
			foreach (MonoBehaviour b in Behaviours()) StartIfNeeded(b);
			while (fixedTime + Time.fixedDeltaTime <= Time.timeDouble + 1e-6) {
				fixedTime += Time.fixedDeltaTime;
				Time.inFixedStep = true;
				foreach (MonoBehaviour b in Behaviours()) if (b.started && Runnable(b)) Call(b, "FixedUpdate", null);
				Physics.Step(Time.fixedDeltaTime);
				Time.inFixedStep = false;
				ResumeCoroutines(true);
			}
			MouseEvents();
			foreach (MonoBehaviour b in Behaviours()) if (Runnable(b)) { StartIfNeeded(b); Call(b, "Update", null); }
			ResumeCoroutines(false);
			foreach (Invocation i in invokes.ToArray())
				if (Time.timeDouble >= i.time - 1e-6) { invokes.Remove(i); if (!i.owner.destroyed) Call(i.owner, i.method, null); }
			foreach (Animator a in Components<Animator>()) a.Advance(Time.deltaTime);
			foreach (Animation a in Components<Animation>()) a.Advance(Time.deltaTime);
			foreach (MonoBehaviour b in Behaviours()) if (b.started && Runnable(b)) Call(b, "LateUpdate", null);
			foreach (Camera c in Components<Camera>().Where(c => c.enabled)) c.Render();
			labels.Clear();
			foreach (MonoBehaviour b in Behaviours()) if (b.started && Runnable(b)) Call(b, "OnGUI", null);
			foreach (Object o in pendingDestroys.ToArray()) o.DestroyNow();
			pendingDestroys.Clear();
			int level = pendingLevel;
			pendingLevel = -1;
			if (level >= 0) LoadNow(level);
			inFrame = false;
		}

		static void StartIfNeeded (MonoBehaviour b) {
			if (b.started || !Runnable(b)) return;
			b.started = true;
			Call(b, "Start", null);
		}

		static bool Runnable (MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		static List<MonoBehaviour> Behaviours () { return Components<MonoBehaviour>().Where(b => b.enabled).ToList(); }

		// Components of live, active objects, in creation order.
		internal static List<T> Components<T> () where T : Component {
			var list = new List<T>();
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy) list.AddRange(go.components.OfType<T>().Where(c => !c.destroyed));
			return list;
		}

		// Awake and OnEnable for the scripts of the now active part of a hierarchy.
		internal static void Activate (GameObject go) {
			if (loading || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) {
				var b = c as MonoBehaviour;
				if (b == null || b.destroyed || !go.activeInHierarchy) continue;
				if (!b.awoken) { b.awoken = true; Call(b, "Awake", null); }
				if (b.enabled && !b.enabledCalled && !b.destroyed) { b.enabledCalled = true; Call(b, "OnEnable", null); }
			}
			foreach (Transform child in go.transform.children.ToArray()) Activate(child.gameObject);
		}

		// OnDisable for the scripts of a hierarchy about to become inactive; its coroutines stop.
		internal static void Deactivate (GameObject go) {
			if (!go.activeSelf) return;
			foreach (Component c in go.components.ToArray()) {
				var b = c as MonoBehaviour;
				if (b == null) continue;
				if (b.enabledCalled) { b.enabledCalled = false; Call(b, "OnDisable", null); }
				b.StopAllCoroutines();
			}
			foreach (Transform child in go.transform.children.ToArray()) Deactivate(child.gameObject);
		}

		static Dictionary<KeyValuePair<Type, string>, MethodInfo> methodCache = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		// A script's method by name, public or private, declared on the script's class or a base script class.
		internal static MethodInfo FindMethod (Type type, string name) {
			var key = new KeyValuePair<Type, string>(type, name);
			MethodInfo m;
			if (methodCache.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != null && t.Assembly != typeof(Host).Assembly; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 2).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			return methodCache[key] = m;
		}

		// Sends a message to one script; a method returning IEnumerator runs as a coroutine. Exceptions are logged, as the engine does.
		internal static bool Call (MonoBehaviour b, string name, object arg, object arg2 = null) {
			MethodInfo m = FindMethod(b.GetType(), name);
			if (m == null) return false;
			try {
				var r = m.Invoke(b, new[] { arg, arg2 }.Take(m.GetParameters().Length).ToArray()) as IEnumerator;
				if (r != null) StartCoroutine(b, r, null);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			}
			return true;
		}

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine, string name) {
			var c = new Coroutine { owner = owner, methodName = name };
			c.stack.Push(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step (Coroutine c) {
			c.waitFor = null; c.fixedWait = false; c.resumeTime = 0;
			while (!c.done) {
				IEnumerator top = c.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); } catch (Exception e) { Debug.LogException(e); c.done = true; return; }
				if (c.done) return;
				if (!moved) {
					c.stack.Pop();
					if (c.stack.Count == 0) c.done = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
				c.resumeFrame = frameCount + 1;
				if (y is Coroutine) c.waitFor = y;
				else if (y is WaitForFixedUpdate) c.fixedWait = true;
				else if (y is WaitForSeconds) c.resumeTime = Time.timeDouble + ((WaitForSeconds)y).seconds;
				return;
			}
		}

		static void ResumeCoroutines (bool fixedStep) {
			foreach (Coroutine c in coroutines.ToArray()) {
				if (c.done || c.fixedWait != fixedStep) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
				if (!fixedStep && (frameCount < c.resumeFrame || Time.timeDouble < c.resumeTime - 1e-6 || (c.waitFor != null && !((Coroutine)c.waitFor).done))) continue;
				Step(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		// OnMouseDown / OnMouseDrag / OnMouseUp for the collider under the mouse as seen from Camera.main.
		static void MouseEvents () {
			Camera cam = Camera.main;
			GameObject hitObject = null;
			RaycastHit hit;
			if (cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, cam.farClipPlane, Physics.DefaultRaycastLayers))
				hitObject = hit.collider.gameObject;
			if (Input.GetMouseButtonDown(0)) {
				mouseDownObject = hitObject;
				if (hitObject != null) hitObject.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
			} else if (Input.GetMouseButton(0) && mouseDownObject != null) {
				mouseDownObject.SendMessage("OnMouseDrag", null, SendMessageOptions.DontRequireReceiver);
			} else if (Input.GetMouseButtonUp(0)) {
				if (mouseDownObject != null) {
					mouseDownObject.SendMessage("OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
				}
				mouseDownObject = null;
			}
		}

		internal static void LoadLevel (int index) {
			if (inFrame) pendingLevel = index;
			else LoadNow(index);
		}

		// Destroys the old scene's objects, builds the new one, wakes it, then sends OnLevelWasLoaded.
		static void LoadNow (int index) {
			bool wasInFrame = inFrame;
			inFrame = true;
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) go.DestroyNow();
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].Key;
			loading = true;
			try { scenes[index].Value(); } finally { loading = false; }
			// As from a scene file: every object is laid out with its fields set before any Awake.
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) Activate(go);
			foreach (MonoBehaviour b in Components<MonoBehaviour>()) Call(b, "OnLevelWasLoaded", index);
			inFrame = wasInFrame;
		}
	}
}
