/*
 * Pages through tutorial screens. Each press hides every active page, advances iPage and shows
 * that page. Stepping past the last page raises OnTutorialEndEvent and sets iPage to -1, so the
 * next call opens page 0.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour {
	public static TutorialManager TM;

	public Button3D[] NextButton;
	public GameObject[] goTutorial;
	public int iTotalPages;
	public int iPage;

	public delegate void TutorialEndEvent();
	public static event TutorialEndEvent OnTutorialEndEvent;


	private void Awake() {
		TM = this;
	}

	private void Start() {
		for (int i = 0; i < NextButton.Length; i++ ) {
			if (NextButton[i] != null) {
				NextButton[i].dButtonUp += NextPage;
			}
		}
	}

	public void NextPage() {
		for (int i = 0; i < goTutorial.Length; i++) {
			if (goTutorial[i] != null) {
				if (goTutorial[i].activeSelf) {
					goTutorial[i].SetActive(false);
				}
			}
		}

		
		iPage++;


		// With iTotalPages 3, going past page 2 shows no page and ends the tutorial.
		if (iPage < iTotalPages) {
			goTutorial[iPage].SetActive(true);
		}
		if (iPage >= iTotalPages) {

			if (OnTutorialEndEvent != null) {
				OnTutorialEndEvent();
			}

			iPage = -1;
		}

		
	}
}
