/*
 * Blends fog and camera background color from samples placed around the scene, using where the
 * camera looks on the XZ plane.
 */
using UnityEngine;

public class Tools_Fog : MonoBehaviour {
	public Tools_Fog_Sample[] fogSamples;
	public Color fogColor;
	
	private float[] fogAngles;
	
	private GameObject firstObject;
	private GameObject secondObject;
	private Tools_Fog_Sample firstSample;
	private Tools_Fog_Sample secondSample;
	
	
	void Start () {
		// Start must run before Update, and the array length is fixed here.
		fogAngles = new float[fogSamples.Length];
	}
	
	void Update () {
		var viewPosition = new Vector3(Screen.width / 2f, Screen.height / 2f, Camera.main.farClipPlane);
		var worldPosition = Camera.main.ScreenToWorldPoint(viewPosition);
		float minAngle = 360;
		int minIndex = 0;
		for (int index = 0; index < fogSamples.Length; index++) {
			var sample = fogSamples[index];
			// Angles are measured from the world origin, so samples should surround it in array
			// order.
			var angle = Vector2.Angle(worldPosition.xz(), sample.transform.position.xz());
			fogAngles[index] = angle;
			if (angle < minAngle) {
				minIndex = index;
				minAngle = angle;
			}
		}
		firstSample = fogSamples[minIndex];
		firstObject = firstSample.gameObject;
		// The sign of the cross product's z gives the side on which the view direction lies,
		// choosing the next or previous sample.
		var crossProduct = Vector3.Cross(worldPosition.xz(), firstSample.transform.position.xz()).z;
		bool orderIsRight = Mathf.Sign(crossProduct) > 0;
		
		int neighbourIndex = 0;
		if (orderIsRight) {
			// Neighbours wrap around at both ends of the array.
			neighbourIndex = (minIndex == fogSamples.Length - 1) ? 0 : minIndex + 1;
			secondObject = fogSamples[neighbourIndex].gameObject;
		} else {
			neighbourIndex = (minIndex == 0) ? fogSamples.Length - 1 : minIndex - 1;
			secondObject = fogSamples[neighbourIndex].gameObject;
		}
		
		secondSample = fogSamples[neighbourIndex];
		secondObject = secondSample.gameObject;
		var angleSum = fogAngles[minIndex] + fogAngles[neighbourIndex];
		// Example: angles 10 and 30 give 0.25, so the color sits a quarter of the way toward the
		// second sample.
		var blendValue = fogAngles[minIndex] / angleSum;
		fogColor = Color.Lerp(firstSample.color, secondSample.color, blendValue);
		RenderSettings.fogColor = fogColor;
		Camera.main.backgroundColor = fogColor;
	}
}
