/*
 * Loads the scene whose build index follows the current one.
 */
using UnityEngine;

public class LoadNextLevel : MonoBehaviour {
	
	private void	Start(){
		Application.LoadLevel(Application.loadedLevel+1);
	}
}
