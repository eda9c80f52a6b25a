/*
 * Slides the level selector in from the right, reveals its back button once the slide has had time
 * to finish, and on hiding slides back while scrolling the list to its start. Start places the
 * panel one screen width to the right, measured in 720-unit UI height, and widens the first child
 * panel's clip region to the same width.
 */
using System.Collections;
using UnityEngine;

namespace Solmevex {
public class LevelSelectorPanel : MonoBehaviour {
    public GameObject levelSelectorBackButton;
	public UIScrollView levelSelectorScrollView;

	TweenPosition tweenPosition;
	bool isDraggingScrollViewToStart;
	float scrollViewDragStep;
    static int editorUIWidth = 1280;
	static int editorUIHeight = 720;

	void Start () {
		tweenPosition = GetComponent<TweenPosition>();
        SetupResolutionIndependentLevelSelectorPanel();
	}

    void SetupResolutionIndependentLevelSelectorPanel() {
        // Float math avoids integer division. Example: on a 1920x1080 screen this is 720*1920/1080
        // = 1280. The tween's from position is set from this result.
        float resolutionIndependentWidth = (float)editorUIHeight * Screen.width / Screen.height;
        transform.position = new Vector3(resolutionIndependentWidth, 0, 0);
        tweenPosition.from = transform.position;

        // manual hack :(
        UIPanel panel = transform.GetChild(0).GetComponent<UIPanel>();
        panel.baseClipRegion = new Vector4(panel.baseClipRegion.x, panel.baseClipRegion.y,
                                           resolutionIndependentWidth, panel.baseClipRegion.w);
    }

	public void Show() {
		tweenPosition.PlayForward();
		StartCoroutine(ShowLevelSelectorBackButtonDelayed());
	}

	IEnumerator ShowLevelSelectorBackButtonDelayed () {
		yield return new WaitForSeconds(tweenPosition.duration);
		StartCoroutine(UITools.ShowButton(levelSelectorBackButton));
	}
	
	public void Hide() {
        StartCoroutine(UITools.HideButton(levelSelectorBackButton));
		DragScollViewToStart();
		tweenPosition.PlayReverse();
	}
	
	void DragScollViewToStart() {
		isDraggingScrollViewToStart = true;
		// The speed is set so the scroll covers the clip offset in the slide-out tween's duration.
		// Update moves the view by this speed each frame until it passes x 0, then resets it.
		scrollViewDragStep = levelSelectorScrollView.GetComponent<UIPanel>().clipOffset.x/tweenPosition.duration;
	}
	
	void Update() {
		if (isDraggingScrollViewToStart) {
			levelSelectorScrollView.MoveRelative(Vector3.right * scrollViewDragStep * Time.deltaTime);
			if (levelSelectorScrollView.transform.localPosition.x > 0) {
				isDraggingScrollViewToStart = false;
				levelSelectorScrollView.ResetPosition();
			}
		}
	}
}
}
