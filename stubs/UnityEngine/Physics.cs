// Stand-in for the engine's physics: oriented BoxCollider raycasts, trigger enter/exit by world bounds, Rigidbody motion
// in the fixed step (no gravity, no collision response). A trigger pair needs no Rigidbody here.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum ForceMode { Acceleration }

	public struct RaycastHit {
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		internal virtual bool Raycast (Ray ray, float maxDistance, out RaycastHit hit) { hit = new RaycastHit(); return false; }
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public override Bounds bounds {
			get {
				Matrix4x4 m = transform.localToWorldMatrix;
				var b = new Bounds(m.MultiplyPoint3x4(center), Vector3.zero);
				for (int i = 0; i < 8; i++) {
					var corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
					b.Encapsulate(m.MultiplyPoint3x4(center + Vector3.Scale(corner, size)));
				}
				return b;
			}
		}

		// Slab test in the box's local space; distances stay in world units because the direction is not renormalized.
		internal override bool Raycast (Ray ray, float maxDistance, out RaycastHit hit) {
			hit = new RaycastHit();
			Matrix4x4 w2l = transform.worldToLocalMatrix;
			Vector3 o = w2l.MultiplyPoint3x4(ray.origin) - center, d = w2l.MultiplyVector(ray.direction);
			float tMin = 0f, tMax = maxDistance;
			int axis = -1;
			float sign = 0f;
			for (int i = 0; i < 3; i++) {
				float half = size[i] * 0.5f;
				if (Mathf.Abs(d[i]) < 1e-9f) {
					if (o[i] < -half || o[i] > half) return false;
					continue;
				}
				float t1 = (-half - o[i]) / d[i], t2 = (half - o[i]) / d[i];
				float s = -1f;
				if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; s = 1f; }
				if (t1 > tMin) { tMin = t1; axis = i; sign = s; }
				if (t2 < tMax) tMax = t2;
				if (tMin > tMax) return false;
			}
			if (axis < 0) return false; // a ray starting inside the box does not hit it, as in the engine
			Vector3 n = Vector3.zero;
			n[axis] = sign;
			hit.distance = tMin;
			hit.point = ray.GetPoint(tMin);
			hit.normal = transform.TransformDirection(n).normalized;
			hit.collider = this;
			return true;
		}
	}

	public class Rigidbody : Component {
		Vector3 _velocity, _angularVelocity;
		bool sleeping;
		public bool isKinematic;
		// Setting a velocity wakes the body, as in the engine.
		public Vector3 velocity { get { return _velocity; } set { _velocity = value; sleeping = false; } }
		public Vector3 angularVelocity { get { return _angularVelocity; } set { _angularVelocity = value; sleeping = false; } }

		public void AddForce (Vector3 force, ForceMode mode) {
			if (isKinematic) return;
			velocity += force * Time.fixedDeltaTime;
		}
		public bool IsSleeping () { return sleeping; }
		public void WakeUp () { sleeping = false; }

		// A body at rest (below the engine's sleep velocities) falls asleep after a step.
		internal void Step (float dt) {
			if (isKinematic || sleeping) return;
			transform.position += velocity * dt;
			if (angularVelocity != Vector3.zero)
				transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity.normalized) * transform.rotation;
			_angularVelocity *= Mathf.Clamp01(1f - dt * 0.05f);
			sleeping = _velocity.magnitude < 0.14f && _angularVelocity.magnitude < 0.14f;
		}
	}

	public static class Physics {
		public const int DefaultRaycastLayers = ~(1 << 2);
		internal static Dictionary<long, Collider[]> touching = new Dictionary<long, Collider[]>();

		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers); }
		// Nearest enabled collider (triggers too, as Unity 4 does) on an active object in the layer mask.
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float distance, int layerMask) {
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (Collider c in Host.Components<Collider>()) {
				RaycastHit h;
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0 || !c.Raycast(ray, distance, out h)) continue;
				if (!found || h.distance < hitInfo.distance) { hitInfo = h; found = true; }
			}
			return found;
		}

		internal static void Step (float dt) {
			foreach (Rigidbody r in Host.Components<Rigidbody>()) r.Step(dt);
			UpdateTriggers();
		}

		// OnTriggerEnter / OnTriggerExit to both objects when a collider's world bounds start or stop overlapping a trigger's.
		static void UpdateTriggers () {
			Collider[] all = Host.Components<Collider>().Where(c => c.enabled).ToArray();
			var now = new Dictionary<long, Collider[]>();
			foreach (Collider a in all)
				foreach (Collider b in all)
					if (a.id < b.id && (a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a.bounds.Intersects(b.bounds))
						now[((long)a.id << 32) | (uint)b.id] = new[] { a, b };
			foreach (var p in touching) if (!now.ContainsKey(p.Key)) Send("OnTriggerExit", p.Value[0], p.Value[1]);
			foreach (var p in now) if (!touching.ContainsKey(p.Key)) Send("OnTriggerEnter", p.Value[0], p.Value[1]);
			touching = now;
		}

		static void Send (string message, Collider a, Collider b) {
			if (a.gameObject && a.gameObject.activeInHierarchy) a.gameObject.SendMessage(message, b, SendMessageOptions.DontRequireReceiver);
			if (b.gameObject && b.gameObject.activeInHierarchy) b.gameObject.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
		}
	}
}
