/*
 * Stores a cubemap size and asset name as inspector-editable fields.
 */
using UnityEngine;
public class CubeMap_Renderer : MonoBehaviour {
	public int size = 128;
	public string assetName = "New Cubemap";
	public void Apply(){
	}
}
