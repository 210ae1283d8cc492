/*
 * Handles one letter space of a word row, which shows either a locked letter with a red +0 score
 * or its blank texture. It reacts to E's static word events only while enabled.
 */
using UnityEngine;

public class GuessSpace : MonoBehaviour
{
    public TextMesh tmLockedLetter;

    public bool bUnlocked;
    public Texture[] txTexure;

    public GameObject goShatter;

    public bool bDead;

    public bool bCounted;

    public TextMesh tmScore;

    public int iIndex;



    void OnEnable()
    {
        E.OnNextWordEvent += Die;
        E.OnClearWordEvent += Kill;
    }

    void OnDisable()
    {
        E.OnNextWordEvent -= Die;
        E.OnClearWordEvent -= Kill;
    }

    void ButtonUpEvent()
    {
    }


    public void ShowLockedLetter(string letter)
    {
        tmLockedLetter.renderer.enabled = true;
        // txTexure needs two entries: index 1 for a shown letter and index 0 for a hidden one.
        renderer.material.mainTexture = txTexure[1];
        tmLockedLetter.text = letter;

        tmScore.renderer.enabled = true;
        tmScore.text = "+0";
        tmScore.renderer.material.color = Color.red;

        bUnlocked = true;
    }

    public void HideLockedLetter()
    {
        renderer.material.mainTexture = txTexure[0];
        tmLockedLetter.renderer.enabled = false;
        tmScore.renderer.enabled = false;

        bUnlocked = false;
    }

    //Destory any rows that are not locked
    private void Die()
    {
        print("Die()");

        // bDead lets each space act only once. A space without a letter destroys its parent row; a
        // space with a letter stays, adds to iCountedWordLength and has WORDGAME check the count.
        if (!bUnlocked && !bDead)
        {
          bDead = true;
          Destroy(transform.parent.gameObject);
        }

        if (bUnlocked && !bDead)
        {
            bDead = true;
            print("iCountedWordLength1 = " + WORDGAME.WG.iCountedWordLength);
            WORDGAME.WG.iCountedWordLength++;
            WORDGAME.WG.CheckCountedWord();
        }
    }

    //Destory any rows that have been completed
    private void Kill()
    {
        // Runs for shown and hidden spaces alike.
        Destroy(transform.parent.gameObject);
    }



}
