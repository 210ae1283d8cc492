/*
 * Hides all three tutorial pages, then shows page 1, 2 or 3 by number; any other number leaves
 * every page hidden.
 */
using UnityEngine;

public class TutorialPages : MonoBehaviour
{
    public GameObject goTut1;
    public GameObject goTut2;
    public GameObject goTut3;

    private void ShowTutorial(int iPage)
    {
        goTut1.SetActive(false);
        goTut2.SetActive(false);
        goTut3.SetActive(false);

        switch (iPage)
        {
            case 1: goTut1.SetActive(true); break;
            case 2: goTut2.SetActive(true); break;
            case 3: goTut3.SetActive(true); break;
        }
    }
}
