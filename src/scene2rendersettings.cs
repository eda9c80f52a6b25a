/*
 * Sets the scene's ambient light to light grey on start.
 */
using UnityEngine;

public class scene2rendersettings : MonoBehaviour {
	
	private void	Start(){
		Color color = new Color(0.8f,0.8f,0.8f,254f);
		RenderSettings.ambientLight = color;
	}
	
	private void	Update(){
	
	}
}
