/*
 * On a first run, with no level stored under QualityLevel, waits waitingTime seconds, picks a
 * quality level from the FPSCounter reading, stores it in PlayerPrefs and loads MainMenu. Later
 * runs apply the stored level and load MainMenu at once.
 */
using UnityEngine;
using System.Collections;

public class AdaptiveQualitySetting_Android : MonoBehaviour {

	public	FPSCounter	fps;
	public	float		waitingTime = 4f;

	private void Awake () {
		if(!PlayerPrefs.HasKey("QualityLevel")){
			StartCoroutine(SetQualityWithDelay(waitingTime));
		}else{
			QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("QualityLevel"), false);
			Application.LoadLevel("MainMenu");
		}
	}

	private IEnumerator SetQualityWithDelay (float delay) {
		yield return new WaitForSeconds(delay);
		var targetLevel = 0;
		if(fps){
			// Above 30 fps gives level 5 and 20 fps gives 2. At 14 fps or below, or with no
			// counter assigned, the level stays 0.
			if(fps.currentFPS > 30f)
				targetLevel = 5;
			else if(fps.currentFPS > 26f)
				targetLevel = 4;
			else if(fps.currentFPS > 23f)
				targetLevel = 3;
			else if(fps.currentFPS > 19f)
				targetLevel = 2;
			else if(fps.currentFPS > 14f)
				targetLevel = 1;
			else
				targetLevel = 0;
		}
		QualitySettings.SetQualityLevel(targetLevel, false);
		PlayerPrefs.SetInt("QualityLevel", targetLevel);
		Application.LoadLevel("MainMenu");
	}
}
