using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one lore chapter at a time inside a scroll area, toggling between the canvas and the 3D
/// button that opens it.
/// </summary>
public class LoreController : MonoBehaviour {

	public GameObject goCanvas;
	public RectTransform rtScrollContent;
	public RectTransform[] rtChapter;
	public Text chapterText;
	public Button3D loreButton;

	// Use this for initialization
	void Start () {
		loreButton.dButtonUp += ShowLoreText;
	}

	// Show the lore text
	public void ShowLoreText() {
		goCanvas.SetActive (true);
		ShowChapter (0); // Start at chapter 0
		loreButton.gameObject.SetActive (false);
		chapterText.text = "Chapters";
	}

	// Show the lore button
	public void ShowLoreButton() {
		goCanvas.SetActive (false);
		loreButton.gameObject.SetActive (true);
	}

	/// <summary>
	/// The chapter must index into rtChapter; any other value throws.
	/// </summary>
	public void ShowChapter(int chapter) {
		print ("ShowChapter + " + chapter);

		//Move al chapters to default state
		for (int i = 0; i < rtChapter.Length; i++) {
			rtChapter[i].gameObject.transform.parent = transform;
			rtChapter [i].gameObject.SetActive (false);
		}

		// Size the panel to the chapter's height
		rtScrollContent.SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, rtChapter[chapter].sizeDelta.y);

		// Move the panel down by half its height
		var fHalfHeight = rtScrollContent.sizeDelta.y / 2;
		// Shifting down by half the height (e.g. 800 tall moves to -400) keeps the content's top
		// at the viewport top.
		rtScrollContent.SetLocalPosition ("y", -fHalfHeight);

		rtChapter [chapter].gameObject.SetActive (true);
		// Reparent only after sizing and activating, so the chosen chapter lands in content
		// already matching its height; others stay hidden under this object.
		rtChapter[chapter].gameObject.transform.parent = rtScrollContent;
		rtChapter [chapter].SetLocalPosition ("y", 0f);
		rtChapter [chapter].SetLocalPosition ("x", 0f);
	}

	public void ChangeChapterText(string chapter) {
		chapterText.text = chapter;
	}
}
