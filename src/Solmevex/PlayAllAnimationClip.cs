/*
 * Queues every clip of the legacy Animation component and, if asked, fades out the FadePanel when
 * the queue ends, optionally saves level progress, and loads the next level or the menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Solmevex {
	public class PlayAllAnimationClip : MonoBehaviour {

		public bool loadNextSceneOnFinish;
		public bool saveLevelProgressOnFinish;
		public int nextLevelNumber;
	
		private AsyncOperation loadingOperation;
		
		void Start () {
			float allAnimLength = 0;
			var animationNames = new List<string>();
			// Clip lengths are summed because the clips play one after another.
			foreach (AnimationState _animState in animation) {
				animationNames.Add(_animState.name);
				allAnimLength += _animState.length;
			}
			foreach (string animName in animationNames) {
				animation.PlayQueued(animName);
			}
			if (loadNextSceneOnFinish) StartCoroutine(LoadNextSceneOnFinish(allAnimLength));
		}

		IEnumerator LoadNextSceneOnFinish (float allAnimLength) {
			TweenAlpha fadePanelTweenAlpha = GameObject.Find("FadePanel").GetComponent<TweenAlpha>();
			// Example: 10 seconds of clips with a 2-second fade start the fade at 8 seconds, so
			// loading begins at 10.
			yield return new WaitForSeconds(allAnimLength - fadePanelTweenAlpha.duration);
			fadePanelTweenAlpha.PlayReverse();
			yield return new WaitForSeconds(fadePanelTweenAlpha.duration);
			if (saveLevelProgressOnFinish) {
				Actor_Next_Level.SaveLevelProgress(nextLevelNumber);
			}
			LevelManager.LoadLevelWithLoadingScreen(GetNextLevel());
		}

		int GetNextLevel()
		{
			// After the last level in the build, the menu loads instead.
			int nextLevel = Application.loadedLevel + 1;
			if (nextLevel < Application.levelCount)
			{
				return nextLevel;
			}
			return LevelManager.MENU;
		}
	
	}
}
