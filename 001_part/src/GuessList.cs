/*
 * Keeps a running, comma-separated list of guesses in one text mesh; Awake registers the instance
 * and empties the list.
 */
using UnityEngine;

public class GuessList : MonoBehaviour
{
    public static GuessList G;

    public TextMesh tmColumn1;
    private int iCurrentCount;

    void Awake()
    {
        G = this;
        ResetList();
    }

    public void DisplayGuess(string guess)
    {
        // The first guess goes in bare and later ones follow a comma: cat, then cat, dog.
        if (iCurrentCount == 0)
        {
            tmColumn1.text += string.Empty + guess;
        }

        if (iCurrentCount > 0)
        {
            tmColumn1.text += ", " + guess;
        }

        iCurrentCount++;
    }

    public void ResetList()
    {
        tmColumn1.text = string.Empty;
        iCurrentCount = 0;
    }


}
