/*
 * Shows a lore reward: the title gets a fixed label plus GLOBAL.LoreRewardNumber, and the body
 * gets GLOBAL.LoreRewardExcerpt.
 */
using UnityEngine;

public class ShowRewardLore : MonoBehaviour {

	public static ShowRewardLore srl;

	public TextMesh tmTitle;
	public TextMesh tmExcerpt;

	public string sExcerpt;

	void	Awake () {
		srl = this;
	}

	void OnEnable () {
		// Invoke with no delay moves ShowLore out of OnEnable to a later update, so it reads the
		// GLOBAL values as they are then.
		Invoke ( "ShowLore", 0f );
	}

	void ShowLore () {
		tmTitle.text = "EQN Lore Excerpt " + GLOBAL.LoreRewardNumber;
		tmExcerpt.text = GLOBAL.LoreRewardExcerpt;
	}
}
