/*
 * Marks a position for Tools_Fog and holds the fog color used near it.
 */
using UnityEngine;

public class Tools_Fog_Sample : MonoBehaviour {
	public Color color;
}
