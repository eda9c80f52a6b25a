using UnityEngine;

public class Camera_Mirror_Renderer : MonoBehaviour {

	public Cubemap reflectionCubeMap;
	void Start () {
	}
	// Update is called once per frame
	void Update () {
	
	}
}
