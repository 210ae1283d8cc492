/*
 * Cycles randomly chosen textures across background layers and fades them while the word game is
 * in play. Awake hooks two timer callbacks. NextPictures refills a layer and turns the fade on,
 * and SetState later moves BG_Current on, so the states run MainImage, Layer1, Layer2, Layer1,
 * Layer2 and so on. FixedUpdate drives the fade colour from the timer's fTimer. The bUsed flags
 * are shared by both layers.
 */
using System;
using UnityEngine;

public class BackgroundImages : MonoBehaviour
{
    public static BackgroundImages BI;

    public BGImagesState BG_Current;

    public Timer myTimer;
    public Texture[] txTexture;
    /// <summary>
    /// One flag per texture, at the same index as txTexture; it must be at least as long as
    /// txTexture, because the reset check scans that many entries.
    /// </summary>
    public bool[] bUsed;

    public Renderer reMain;
    public Renderer[] reLayer1;
    public Renderer[] reLayer2;
    public float fPictureTime;
    public float fFadeTime;
    public Color cInitialColor;

    public bool bFade;

    // Use this for initialization
    void Awake()
    {
        BI = this;

        // The inspector values are copied into the timer once here, so later edits to fPictureTime
        // or fFadeTime are not passed on.
        myTimer.dTimeEvent += NextPictures;
        myTimer.dTimeEventEnd += SetState;
        myTimer.fInterval = fPictureTime;
        myTimer.fDuration = fFadeTime;
    }

    // Use this for initialization
    void Start()
    {
    }

    void NextPictures()
    {
        print("NextPictures()");
        bFade = true;

        // Chooses which layer to refill: from MainImage or Layer2 it refills layer 1, and from
        // Layer1 it refills layer 2.
        switch (BG_Current)
        {
            case BGImagesState.MainImage:  SetImagesLayer1(); break;
            case BGImagesState.Layer1: SetImagesLayer2(); break;
            case BGImagesState.Layer2: SetImagesLayer1(); break;
        }
    }

    void SetState()
    {
        print("SetState()");
        bFade = false;

        // MainImage leads to Layer1 only once; after that the state alternates between Layer1 and
        // Layer2 until Reset.
        switch (BG_Current)
        {
            case BGImagesState.MainImage: BG_Current = BGImagesState.Layer1; break;
            case BGImagesState.Layer1: BG_Current = BGImagesState.Layer2; break;
            case BGImagesState.Layer2: BG_Current = BGImagesState.Layer1; break;
        }
    }

    void SetImagesLayer1()
    {
        for (int j = 0; j < reLayer1.Length; j++)
        {
            // Once every texture has been used, the flags are cleared and the textures come round
            // again. Each call uses up as many textures as the layer has renderers.
            if (Array.IndexOf(bUsed, false, 0, txTexture.Length) < 0) Array.Clear(bUsed, 0, bUsed.Length);

            // Random.Range with int bounds excludes the upper bound, so i runs from 0 to
            // txTexture.Length - 1. The redraw loop ends because the check above leaves at least
            // one unused flag.
            int i = UnityEngine.Random.Range(0, txTexture.Length);

            // It redraws until it finds an unused texture.
            while (UsedCheck(i))
            {
                i = UnityEngine.Random.Range(0, txTexture.Length);
            }

            reLayer1[j].material.mainTexture = txTexture[i];
            bUsed[i] = true;
        }
    }

    void SetImagesLayer2()
    {
        // Uses the same draw as layer 1 over the shared bUsed flags. Example: with 4 textures and
        // 2 renderers per layer, two refills use all 4, and the third refill clears the flags
        // first.
        for (int j = 0; j < reLayer2.Length; j++)
        {
            if (Array.IndexOf(bUsed, false, 0, txTexture.Length) < 0) Array.Clear(bUsed, 0, bUsed.Length);

            int i = UnityEngine.Random.Range(0, txTexture.Length);

            while (UsedCheck(i))
            {
                i = UnityEngine.Random.Range(0, txTexture.Length);
            }

            reLayer2[j].material.mainTexture = txTexture[i];
            bUsed[i] = true;
        }
    }


    bool UsedCheck(int i)
    {
        return bUsed[i];
    }

    public void Reset()
    {
        BG_Current = BGImagesState.MainImage;
        reMain.material.color = cInitialColor;
        bFade = false;
        myTimer.fTimer = 0.0f;

        for (int i = 0; i < bUsed.Length; i++)
        {
            bUsed[i] = false;
        }
    }



    void FixedUpdate()
    {
        // bKeepTime is set only while the game state is PlayGame, and it is cleared in every other
        // state.
        if (WORDGAME.WG.WGS_Current == WordGameState.PlayGame)
        {
            if(!myTimer.bKeepTime)
            {
                myTimer.bKeepTime = true;
            }

            if (bFade)
            {
                // Color.Lerp clamps fTimer to 0..1, where 0 gives cInitialColor and 1 gives fully
                // clear. Layer1 fades renderers 0 and 1 of reLayer1 out, and Layer2 fades them
                // back in, so reLayer1 needs at least two entries.
                switch (BG_Current)
                {
                    case BGImagesState.MainImage: reMain.material.color = Color.Lerp(cInitialColor, Color.clear, myTimer.fTimer); break;
                    case BGImagesState.Layer1: reLayer1[0].material.color = Color.Lerp(cInitialColor, Color.clear, myTimer.fTimer);
                                                   reLayer1[1].material.color = Color.Lerp(cInitialColor, Color.clear, myTimer.fTimer);
                                               break;
                    case BGImagesState.Layer2: reLayer1[0].material.color = Color.Lerp(Color.clear, cInitialColor, myTimer.fTimer);
                                                   reLayer1[1].material.color = Color.Lerp(Color.clear, cInitialColor, myTimer.fTimer);
                                               break;
                }
            }
        }

        else
        {
            myTimer.bKeepTime = false;
        }

    }



}
