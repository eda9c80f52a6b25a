/*
 * Keeps the alpha of the shared material's main colour equal to the alpha field. It is reapplied
 * on every gizmo draw and whenever the value changes in Update, so every renderer sharing the
 * material changes.
 */
using UnityEngine;

public class Material_Main_Color_Alpha : MonoBehaviour {
	
	public float alpha = 1;
	
	private float _previousAlpha;
	
	private void Start(){
		if(renderer)
			_previousAlpha = renderer.sharedMaterial.color.a;
	}
	
	private void	OnDrawGizmos(){
		Apply();
	}
	
	private void Update () {
		if(alpha != _previousAlpha)
			Apply();
		
		_previousAlpha = alpha;
	}
	
	public void Apply () {
		if(renderer){
			var color = renderer.sharedMaterial.color;
			color.a = alpha;
			renderer.sharedMaterial.color = color;
		}
	}
}
