using System;
using System.Collections;
using UnityEngine;
namespace Solmevex
{
	public class Actor_Next_Level : Internal_Actor {
		// Progress key for `PlayerPrefs`
		public static String REACHED_MAX_LEVEL_INDEX_KEY = "ReachedMaxLevelIndex";
		
		public static void SaveLevelProgress (int reachedLevelNumber)
		{
			// Only raises the stored value and ignores numbers beyond LEVEL_COUNT, so replaying an
			// earlier level never lowers progress.
			if (reachedLevelNumber <= LevelManager.LEVEL_COUNT && PlayerPrefs.GetInt (Actor_Next_Level.REACHED_MAX_LEVEL_INDEX_KEY, 0) < reachedLevelNumber) {
				PlayerPrefs.SetInt (Actor_Next_Level.REACHED_MAX_LEVEL_INDEX_KEY, reachedLevelNumber);
			}
		}
		
		// Level number saved as reached progress.
		public int nextLevelNumber;
		
		// The trigger that saves the level progress.
		public Internal_Trigger loadTrigger;
		
		// Another actor that has a different activation state depending on whether
		// already progressed or not.
		public Internal_Actor playTriggerActor;
		
		// The trigger that, depending on what `playTriggerActor` is, will
		// trigger the next scene.
		public Internal_Trigger playTrigger;
		private AsyncOperation loadingOperation;
		
		protected override void OnStart ()
		{
			base.OnStart ();
		}
		
		public override void OnTriggerChange (Internal_Trigger trigger)
		{
			base.OnTriggerChange (trigger);
			// Only the switch-on edge matters; turning a trigger off does nothing here.
			if (!trigger.triggering.isOn) {
				return;
			}
			if (trigger == this.loadTrigger) {
				this.SaveProggress ();
				return;
			}
			if (trigger == this.playTrigger) {
				base.StartCoroutine (this.FadeOutAndLoadNextLevel ());
				return;
			}
		}
		
		private void SaveProggress ()
		{
			Actor_Next_Level.SaveLevelProgress (this.nextLevelNumber);
			// Enables the play trigger's actor only after progress is saved, so the exit cannot
			// fire before the save.
			this.playTriggerActor.activation.isActive = true;
		}
		
		private IEnumerator FadeOutAndLoadNextLevel ()
		{
			GA_Event.SendLevelEndEvent ();
			TweenAlpha fadePanelTweenAlpha = GameObject.Find ("FadePanel").GetComponent<TweenAlpha> ();
			Music_Music.instance.FadeOut ();
			// Reversing the fade panel's alpha tween fades to black; the wait matches its duration
			// so loading starts once the screen is covered.
			fadePanelTweenAlpha.PlayReverse ();
			yield return new WaitForSeconds (fadePanelTweenAlpha.duration);
			LevelManager.LoadLevelWithLoadingScreen (this.GetNextLevel ());
		}
		
		private int GetNextLevel ()
		{
			// Build order defines level order; the last scene in the build wraps to the menu.
			int nextLevelIndex = Application.loadedLevel + 1;
			if (nextLevelIndex < Application.levelCount) {
				return nextLevelIndex;
			}
			return LevelManager.MENU;
		}
	}
}
