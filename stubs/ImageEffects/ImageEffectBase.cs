// Stand-in for the standard assets' ImageEffectBase: a camera effect whose material is made from its shader
// on first use.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour {
	public Shader shader;
	Material m_Material;

	public Material material {
		get {
			if (m_Material == null) m_Material = new Material(shader);
			return m_Material;
		}
	}
}
