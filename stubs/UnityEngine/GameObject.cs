// Stand-in for the engine's GameObject and Component: activation, tags, layers, components, messages, 4.x shortcuts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// Every GameObject built with a Transform joins Host's object list, AddComponent wakes scripts
	/// through Host.Activate when the object is active, and destroying an object sends OnDisable
	/// and OnDestroy before marking it destroyed. PrimitiveType offers only Cube here, unlike
	/// Unity, which also has Sphere, Capsule, Cylinder, Plane and Quad.
	/// </summary>
	public enum PrimitiveType { Cube }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		public string tag = "Untagged";
		public int layer;
		public bool isStatic;

		public GameObject () : this("New Game Object") {}
		public GameObject (string name) : this(name, true) {}
		internal GameObject (string name, bool withTransform) {
			this.name = name;
			if (!withTransform) return;
			AddInternal(typeof(Transform));
			Host.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy {
			get { return activeSelfValue && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			if (value == activeSelfValue) return;
			if (!value) Host.Deactivate(this);
			activeSelfValue = value;
			if (value) Host.Activate(this);
		}

		public static GameObject CreatePrimitive (PrimitiveType type) {
			var go = new GameObject(type.ToString());
			go.AddComponent<MeshFilter>().mesh = Mesh.Cube();
			go.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null);
			go.AddComponent<BoxCollider>();
			return go;
		}

		internal Component AddInternal (Type type) {
			var c = (Component)Activator.CreateInstance(type, true);
			InitSerialized(c, 0);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public Component AddComponent (Type type) {
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			Component c = AddInternal(type);
			if (activeInHierarchy) Host.Activate(this);
			return c;
		}
		public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }

		IEnumerable<Component> Live () { return components.Where(c => !c.destroyed); }

		public Component GetComponent (Type type) { return Live().FirstOrDefault(c => type.IsInstanceOfType(c)); }
		public T GetComponent<T> () { return (T)(object)GetComponent(typeof(T)); }
		public T[] GetComponents<T> () { return Live().OfType<T>().ToArray(); }

		internal IEnumerable<GameObject> Hierarchy (bool includeInactive) {
			if (!includeInactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (Transform child in transform.children.ToArray())
				foreach (GameObject go in child.gameObject.Hierarchy(includeInactive)) yield return go;
		}

		public T GetComponentInChildren<T> () { return Hierarchy(false).SelectMany(g => g.Live()).OfType<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T> () { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T> (bool includeInactive) {
			return Hierarchy(includeInactive).SelectMany(g => g.Live()).OfType<T>().ToArray();
		}

		public void SendMessage (string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		// Reaches every script on the object, enabled or not, as the engine does.
		public void SendMessage (string methodName, object value, SendMessageOptions options) {
			bool received = false;
			foreach (MonoBehaviour b in Live().OfType<MonoBehaviour>().ToArray())
				received |= Host.Call(b, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find (string name) {
			// The whole name is compared, so a path with slashes finds nothing in this stub,
			// unlike Unity, which follows such a path down the hierarchy.
			return Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
		public static GameObject FindWithTag (string tag) { return FindGameObjectWithTag(tag); }
		/// <summary>
		/// A tag that is not defined gives null here, and an empty array in FindGameObjectsWithTag,
		/// unlike Unity, which throws for a tag not defined in the project.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) {
			return Host.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}
		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Host.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}

		internal override void DestroyNow () {
			if (destroyed) return;
			if (activeInHierarchy) Host.Deactivate(this);
			foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyNow();
			foreach (Component c in components.ToArray()) if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) Host.Call((MonoBehaviour)c, "OnDestroy", null);
			foreach (Component c in components) c.destroyed = true;
			if (transform.parentTransform != null) transform.parentTransform.children.Remove(transform);
			Host.objects.Remove(this);
			destroyed = true;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T> () { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T> () { return gameObject.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T> () { return gameObject.GetComponentsInChildren<T>(); }

		internal override void DestroyNow () {
			if (destroyed) return;
			// Destroying a Transform destroys its whole object in this stub, unlike Unity, which
			// logs an error and leaves the Transform in place.
			if (this is Transform) { gameObject.DestroyNow(); return; }
			var b = this as MonoBehaviour;
			if (b != null && b.enabledCalled) { b.enabledCalled = false; Host.Call(b, "OnDisable", null); }
			if (b != null && b.awoken) Host.Call(b, "OnDestroy", null);
			gameObject.components.Remove(this);
			destroyed = true;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
	}

	public class Behaviour : Component {
		bool _enabled = true;
		public bool enabled {
			get { return _enabled; }
			set {
				if (_enabled == value) return;
				_enabled = value;
				var b = this as MonoBehaviour;
				if (b != null && gameObject.activeInHierarchy) Host.Activate(gameObject);
				if (b != null && !value && b.enabledCalled) { b.enabledCalled = false; Host.Call(b, "OnDisable", null); }
			}
		}
	}
}
