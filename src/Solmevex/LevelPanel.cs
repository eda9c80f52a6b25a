/*
 * Sets up one level entry in the level selector from saved progress. Levels below the saved
 * reached index show as done, the reached level shows as CONTINUE, and later levels lose their
 * label, buttons and connector lines. The done and continue buttons both start the same
 * fade-then-load coroutine for this entry's scene.
 */
using System.Collections;
using UnityEngine;

namespace Solmevex {
public class LevelPanel : MonoBehaviour {
	public int levelNumber;
	public int sceneNumber;
    public UILabel levelNameLabel;
    public UIButton levelDoneButton;
    public GameObject connectorLine;
    public UIButton continueButton;
    public GameObject connectorLineShort;
    public TweenAlpha fadePanelTweenAlpha;

    void Start() {
		SetupButtons();
        SetupLevelVisuals();
    }

	void SetupButtons() {
		if (levelDoneButton) {
			EventDelegate.Add (levelDoneButton.onClick, delegate() {
				StartCoroutine(FadeOutAndLoadLevelWithLoadingScreen(sceneNumber));
			});
		}
		if (continueButton) {
			EventDelegate.Add (continueButton.onClick, delegate() {
				StartCoroutine(FadeOutAndLoadLevelWithLoadingScreen(sceneNumber));
			});
		}
	}
	
	/// <summary>
	/// Runs only while the fade panel is inactive, so a second click during the fade does not start
	/// another load. It activates the panel, waits the fade tween's duration, then loads the scene.
	/// </summary>
	public IEnumerator FadeOutAndLoadLevelWithLoadingScreen(int sceneNumber) {
        if (!fadePanelTweenAlpha.gameObject.activeSelf) {
            fadePanelTweenAlpha.gameObject.SetActive(true);
            yield return new WaitForSeconds(fadePanelTweenAlpha.duration);

            LevelManager.LoadLevelWithLoadingScreen(sceneNumber);
        }
	}

    void SetupLevelVisuals() {
        // Example: with no key saved, the index becomes 1, so levelNumber 1 shows CONTINUE, 0
        // shows as done, and 2 or higher show as inactive.
        if (!PlayerPrefs.HasKey(Actor_Next_Level.REACHED_MAX_LEVEL_INDEX_KEY)) {
            PlayerPrefs.SetInt(Actor_Next_Level.REACHED_MAX_LEVEL_INDEX_KEY, 1);
        }

        int reachedMaxLevelIndex = PlayerPrefs.GetInt(Actor_Next_Level.REACHED_MAX_LEVEL_INDEX_KEY);
        if (levelNumber < reachedMaxLevelIndex) {
            ShowLevelDone();
        } else if (levelNumber == reachedMaxLevelIndex) {
			ShowLevelContinue();
        } else {
            ShowLevelInactive();
        }
    }

    void ShowLevelDone() {
        Destroy(continueButton.gameObject);
        if (connectorLineShort) {
            Destroy(connectorLineShort);
        }
    }

    void ShowLevelContinue() {
		levelNameLabel.text = "CONTINUE";
        Destroy(levelDoneButton.gameObject);
        Destroy(connectorLine);
    }

    void ShowLevelInactive() {
		Destroy(levelNameLabel.gameObject);
        Destroy(levelDoneButton.gameObject);
        if (connectorLine) {
            Destroy(connectorLine);
        }
        Destroy(continueButton.gameObject);
        if (connectorLineShort) {
			Destroy(connectorLineShort);
		}
	}
}
}
