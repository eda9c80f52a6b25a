// Test helpers: a fresh engine for each test, objects as a scene would hold them.
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play {
	// A fresh engine playing one scene that `build` lays out, as the engine loads a scene file.
	public static void Scene (Action build) {
		Host.Reset();
		Host.AddScene("Test", build);
		Application.LoadLevel(0);
	}

	public static T Add<T> (string name = null) where T : Component {
		return new GameObject(name ?? typeof(T).Name).AddComponent<T>();
	}

	public static GameObject Cube (string name, Vector3 position, Vector3 scale) {
		var cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
		cube.name = name;
		cube.transform.position = position;
		cube.transform.localScale = scale;
		return cube;
	}

	// The main camera high above the origin, looking straight down.
	public static Camera TopCamera () {
		Host.SetScreenSize(800, 600);
		var camera = Add<Camera>("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 50, 0);
		camera.transform.rotation = Quaternion.Euler(90, 0, 0);
		return camera;
	}

	public static Vector3 Screen (Vector3 world) {
		return Camera.main.WorldToScreenPoint(world);
	}
}
