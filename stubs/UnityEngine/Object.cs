// Stand-in for the engine's UnityEngine.Object: Unity null semantics, Destroy, Instantiate (deep copy), Find*.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		static int nextId = 1;
		internal int id = nextId++;
		internal bool destroyed, destroyPending;
		string _name = "";

		public virtual string name { get { return _name; } set { _name = value; } }

		static bool IsNull (Object o) { return (object)o == null || o.destroyed; }
		public static implicit operator bool (Object o) { return !IsNull(o); }
		public static bool operator == (Object a, Object b) {
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return o is Object ? this == (Object)o : (o == null && destroyed); }
		public override int GetHashCode () { return id; }
		public override string ToString () { return name + " (" + GetType().FullName + ")"; }

		// Takes effect at the end of the frame (at once when called between frames by the host).
		public static void Destroy (Object obj) {
			if (IsNull(obj)) return;
			if (!Host.inFrame) { obj.DestroyNow(); return; }
			if (obj.destroyPending) return;
			obj.destroyPending = true;
			Host.pendingDestroys.Add(obj);
		}

		internal virtual void DestroyNow () { destroyed = true; }

		public static Object[] FindObjectsOfType (Type type) {
			var found = new List<object>();
			foreach (GameObject go in Host.objects.ToArray()) {
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components) if (type.IsInstanceOfType(c)) found.Add(c);
			}
			Array a = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) a.SetValue(found[i], i);
			return (Object[])a;
		}

		public static Object Instantiate (Object original) {
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			return Instantiate(original, src.transform.position, src.transform.rotation);
		}

		// Copies a GameObject (or a component's GameObject) with children and components, placed at the root with the given
		// pose before its Awake; references into the original hierarchy are remapped to the copy, assets stay shared.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			// Any Object that is neither a GameObject nor a Component, such as a ScriptableObject,
			// fails this cast and throws here, whereas Unity can copy any Object.
			GameObject srcRoot = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = CloneObjects(srcRoot, map, pairs);
			foreach (var p in pairs) CopyFields(p.Key, p.Value, map, !IsEngineType(p.Key.GetType()));
			root.transform.parentTransform = null;
			root.name = srcRoot.name + "(Clone)";
			root.transform.localPosition = position;
			root.transform.localRotation = rotation;
			Host.objects.AddRange(root.Hierarchy(true));
			Host.Activate(root);
			return map[original] as Object;
		}

		static GameObject CloneObjects (GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs) {
			GameObject go = new GameObject(src.name, false);
			go.tag = src.tag;
			go.layer = src.layer;
			go.isStatic = src.isStatic;
			go.activeSelfValue = src.activeSelf;
			map[src] = go;
			foreach (Component c in src.components) {
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.gameObject = go;
				go.components.Add(cc);
				map[c] = cc;
				pairs.Add(new KeyValuePair<Component, Component>(c, cc));
			}
			foreach (Transform child in src.transform.children) CloneObjects(child.gameObject, map, pairs);
			return go;
		}

		static bool IsEngineType (Type t) { return t.Assembly == typeof(Object).Assembly; }

		static readonly string[] internalFields = { "id", "destroyed", "destroyPending", "gameObject", "awoken", "started", "enabledCalled" };

		// Engine components copy all their fields; scripts copy what the engine serializes: public or
		// [SerializeField] fields of serializable types. Non-serialized fields keep their initial values.
		static void CopyFields (object src, object dst, Dictionary<object, object> map, bool serializedOnly) {
			for (Type t = src.GetType(); t != null && t != typeof(object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (IsEngineType(t) && Array.IndexOf(internalFields, f.Name) >= 0 || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (serializedOnly && !IsEngineType(t) && !IsSerialized(f)) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map));
				}
			}
		}

		// As the engine's serializer leaves a new script: serialized strings "", arrays and lists empty, serializable classes created.
		internal static void InitSerialized (object o, int depth) {
			if (depth > 7) return;
			for (Type t = o.GetType(); t != null && !IsEngineType(t); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!IsSerialized(f) || typeof(Object).IsAssignableFrom(f.FieldType)) continue;
					Type ft = f.FieldType;
					object v = f.GetValue(o);
					if (v == null) {
						if (ft == typeof(string)) v = "";
						else if (ft.IsArray) v = Array.CreateInstance(ft.GetElementType(), 0);
						else if (!ft.IsValueType) v = Activator.CreateInstance(ft, true);
						f.SetValue(o, v);
					}
					if (!ft.IsValueType && !ft.IsArray && ft != typeof(string) && !(v is IList)) InitSerialized(v, depth + 1);
				}
			}
		}

		static bool IsSerialized (FieldInfo f) {
			if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) return false;
			return IsSerializableType(f.FieldType);
		}

		static bool IsSerializableType (Type t) {
			if (t.IsArray) return IsSerializableType(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (IsEngineType(t) && t.IsValueType) return true;
			return !t.IsAbstract && !t.IsInterface && t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType;
		}

		static object CopyValue (object v, Dictionary<object, object> map) {
			if (v == null) return null;
			object mapped;
			if (v is Object) return map.TryGetValue(v, out mapped) ? mapped : v;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || v is Delegate || t.IsValueType && IsEngineType(t)) return v;
			if (v is IDictionary) return Activator.CreateInstance(t, v);
			if (v is Array) {
				Array a = (Array)v, na = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				IList nl = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) nl.Add(CopyValue(e, map));
				return nl;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false)) {
				object n = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				CopyFields(v, n, map, !IsEngineType(t));
				return n;
			}
			return v;
		}
	}
}
