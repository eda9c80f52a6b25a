// Stand-in for the engine's Camera: perspective view of the Screen's size, rays and matrices, image effects on render.
using System.Linq;

namespace UnityEngine {
	public class Camera : Behaviour {
		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);

		// The first enabled camera tagged MainCamera.
		public static Camera main {
			get { return Host.Components<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera"); }
		}

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		// A point on the screen at distance z in front of the camera, in camera-local axes.
		Vector3 ViewPoint (Vector3 p) {
			float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float x = (p.x / Screen.width * 2f - 1f) * tan * aspect, y = (p.y / Screen.height * 2f - 1f) * tan;
			return new Vector3(x * p.z, y * p.z, p.z);
		}

		public Ray ScreenPointToRay (Vector3 position) {
			Vector3 local = ViewPoint(new Vector3(position.x, position.y, 1f));
			Quaternion r = transform.rotation;
			return new Ray(transform.position + r * (local * nearClipPlane), r * local);
		}

		public Vector3 ScreenToWorldPoint (Vector3 position) {
			return transform.position + transform.rotation * ViewPoint(position);
		}

		public Vector3 WorldToScreenPoint (Vector3 position) {
			Vector3 view = worldToCameraMatrix.MultiplyPoint(position);
			Vector3 clip = projectionMatrix.MultiplyPoint(view);
			return new Vector3((clip.x + 1f) * 0.5f * Screen.width, (clip.y + 1f) * 0.5f * Screen.height, -view.z);
		}

		// View space looks down -z, as in the engine.
		public Matrix4x4 worldToCameraMatrix {
			get { return Matrix4x4.Scale(new Vector3(1f, 1f, -1f)) * Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one).inverse; }
		}
		public Matrix4x4 projectionMatrix { get { return Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane); } }

		// Runs OnRenderImage of the enabled scripts on this object as a chain of render textures.
		internal void Render () {
			var source = new RenderTexture(Screen.width, Screen.height, 24);
			foreach (MonoBehaviour b in gameObject.GetComponents<MonoBehaviour>().Where(b => b.enabled && Host.FindMethod(b.GetType(), "OnRenderImage") != null)) {
				var destination = new RenderTexture(Screen.width, Screen.height, 24);
				Host.Call(b, "OnRenderImage", source, destination);
				source = destination;
			}
		}
	}
}
