/*
 * Writes one color into every listed material whenever Apply is called.
 */
using UnityEngine;

public class MaterialColorGroup : MonoBehaviour {
	public Color color;
	public Material[] materials;
	
	public void Apply () {
		foreach (var m in materials) {
			m.color = color;
		}
	}
}
