// Stand-in for the engine's Time, Input, Application, Resources, PlayerPrefs, LayerMask, Screen, settings, Debug and attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Time {
		internal static double timeDouble, realtime;
		internal static bool inFixedStep;
		static float frameDelta;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float time { get { return (float)timeDouble; } }
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }
		public static float realtimeSinceStartup { get { return (float)realtime; } }
		/// <summary>
		/// Unlike Unity, the frame time is not capped by a maximum deltaTime, and
		/// realtimeSinceStartup grows only by the unscaled frame times passed here rather than
		/// following the real clock.
		/// </summary>
		internal static void Advance (float frameTime) {
			realtime += frameTime;
			frameDelta = frameTime * timeScale;
			timeDouble += frameDelta;
		}
		internal static void Reset () { timeDouble = realtime = 0; frameDelta = 0; timeScale = 1f; fixedDeltaTime = 0.02f; }
	}

	// Mouse button 0 and the mouse position, set by the host; edges are per frame.
	public static class Input {
		internal static Vector3 nextPosition;
		internal static bool nextDown;
		static bool down, wasDown;
		public static Vector3 mousePosition { get; private set; }
		internal static void NextFrame () { wasDown = down; down = nextDown; mousePosition = nextPosition; }
		internal static void Reset () { nextPosition = Vector3.zero; mousePosition = Vector3.zero; nextDown = down = wasDown = false; }
		/// <summary>
		/// Only button 0 is tracked, so any other button always reads false, whereas Unity also
		/// reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButton (int button) { return button == 0 && down; }
		public static bool GetMouseButtonDown (int button) { return button == 0 && down && !wasDown; }
		public static bool GetMouseButtonUp (int button) { return button == 0 && !down && wasDown; }
	}

	public class AsyncOperation : YieldInstruction {}

	public static class Application {
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static int levelCount { get { return Host.scenes.Count; } }
		public static int targetFrameRate = -1;
		public static void LoadLevel (int index) { Host.LoadLevel(index); }
		public static void LoadLevel (string name) { Host.LoadLevel(Host.scenes.FindIndex(s => s.Key == name)); }
	}

	public static class Resources {
		public static Object Load (string path, Type systemTypeInstance) {
			Object o;
			return Host.resources.TryGetValue(path, out o) && systemTypeInstance.IsInstanceOfType(o) ? o : null;
		}
	}

	// Kept in memory.
	public static class PlayerPrefs {
		internal static Dictionary<string, object> values = new Dictionary<string, object>();
		public static bool HasKey (string key) { return values.ContainsKey(key); }
		public static int GetInt (string key) { return GetInt(key, 0); }
		public static int GetInt (string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt (string key, int value) { values[key] = value; }
	}

	public struct LayerMask {
		internal static string[] names = new string[32];
		static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		public int value;
		public static implicit operator int (LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask (int value) { return new LayerMask { value = value }; }
		public static string LayerToName (int layer) {
			return layer < builtIn.Length && builtIn[layer] != "" ? builtIn[layer] : names[layer] ?? "";
		}
		public static int NameToLayer (string layerName) {
			for (int i = 0; i < 32; i++) if (LayerToName(i) == layerName && layerName != "") return i;
			return -1;
		}
	}

	public struct Resolution {
		public int width, height, refreshRate;
	}

	public static class Screen {
		public static int width = 1024, height = 768;
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
	}

	public static class QualitySettings {
		static int level = 3;
		public static float shadowDistance = 150f;
		public static int GetQualityLevel () { return level; }
		/// <summary>
		/// Only the stored number changes and applyExpensiveChanges is ignored; in Unity, switching
		/// level also applies that level's settings, such as shadowDistance.
		/// </summary>
		public static void SetQualityLevel (int index, bool applyExpensiveChanges) { level = index; }
	}

	public static class RenderSettings {
		public static Color fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
		public static float fogStartDistance = 0f, fogEndDistance = 300f;
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine(message); }
		public static void LogError (object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogException (Exception exception) { Console.Error.WriteLine(exception); }
		/// <summary>
		/// This and the Gizmos calls below draw nothing here; Unity draws them in the Scene view.
		/// </summary>
		public static void DrawLine (Vector3 start, Vector3 end) {}
		public static void DrawLine (Vector3 start, Vector3 end, Color color) {}
	}

	public static class Gizmos {
		public static Color color;
		public static void DrawLine (Vector3 from, Vector3 to) {}
		public static void DrawSphere (Vector3 center, float radius) {}
	}

	public enum TextAnchor { UpperLeft }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		public Type m_Type0;
		public RequireComponent (Type requiredComponent) { m_Type0 = requiredComponent; }
	}
	public sealed class SerializeField : Attribute {}
	public sealed class HideInInspector : Attribute {}
	public sealed class ExecuteInEditMode : Attribute {}
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu (string menuName) {} }
	public sealed class RangeAttribute : Attribute { public RangeAttribute (float min, float max) {} }
	// The build's markers that keep a type or member as written: [NotConverted] and [NotRenamed].
	public sealed class NotConvertedAttribute : Attribute {}
	public sealed class NotRenamedAttribute : Attribute {}
}
