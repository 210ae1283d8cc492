/*
 * Shows one lore excerpt at a time, starting from GLOBAL.BOMChapter each time it is enabled. Back
 * and next page events step through chapters 1 to 14, wrapping at both ends. After each change,
 * CheckButtons reads the neighbouring chapters' lock values in GLOBAL.BOM_ChapterLock. A button is
 * shown only when its lock value is 2, and only while BOM_Pages is on the Lore page outside the
 * excerpt scene.
 */
using UnityEngine;

public class LoreChapters : MonoBehaviour {

    public GameObject goBackButton;
    public GameObject goNextButton;

    public TextMesh tmChapter;
    public TextMesh tmLore;

    public string[] sLore;
    public string[] sLoreReward1;
    public string[] sLoreReward2;
    public string[] sLoreReward3;

    public int iChapter;

    void OnEnable()
    {
        E.OnBackPageEvent += OnBackPageEvent;
        E.OnNextPageEvent += OnNextPageEvent;

        iChapter = GLOBAL.BOMChapter;

        print(iChapter);
        
        
        ShowLore(iChapter);
    }

    void OnDisable()
    {
        E.OnBackPageEvent -= OnBackPageEvent;
        E.OnNextPageEvent -= OnNextPageEvent;
    }

    void ShowLore(int chapter)
    {
        // Wraps out-of-range chapters: 15 becomes 1 and 0 becomes 14. sLore therefore needs at
        // least 15 entries, and entry 0 is never shown.
        if(chapter >= 15)
            chapter = 1;

        if(chapter <= 0)
            chapter = 14;  

        iChapter = chapter;

        tmChapter.text = "Excerpt " + chapter;
        tmLore.text = ""+ sLore[chapter];

        // Invoke with zero delay runs CheckButtons later rather than inside this call.
        Invoke("CheckButtons", 0f);
    }

    void CheckButtons()
    {
        int iNext = iChapter + 1;
        int iBack = iChapter - 1;

        if(iNext >= 15)
            iNext = 1;

        if(iBack <= 0)
            iBack = 14;  

        print(iNext);

        // Uses the same wrap as ShowLore, so at chapter 14 the next button depends on chapter 1's
        // lock. GLOBAL.BOM_ChapterLock needs entries up to index 14.
        int iNextLock = GLOBAL.BOM_ChapterLock[iNext];
        int iBackLock = GLOBAL.BOM_ChapterLock[iBack];

        print(iNextLock);
        print(iBackLock);

        // Outside the Lore page or inside the excerpt scene, both buttons keep whatever state they
        // already had.
        if(BOM_Pages.bom_pages.PS_Current == PageState.Lore)
        {
            if(BOM_Pages.bom_pages.bLoreExcerptScene == false)
            {
                //NEXT BUTTON
                if(iNextLock == 2)
                {
                    goNextButton.SetActive(true);
                }
                if(iNextLock == 1)
                {
                    goNextButton.SetActive(false);
                }
                if(iNextLock == 0)
                {
                        goNextButton.SetActive(false);
                }

                //BACK BUTTON
                if(iBackLock == 2)
                {
                    goBackButton.SetActive(true);
                }
                if(iBackLock == 1)
                {
                    goBackButton.SetActive(false);
                }
                if(iBackLock == 0)
                {
                    goBackButton.SetActive(false);
                }
            }
        }
    }

    void OnBackPageEvent()
    {
        ShowLore(iChapter - 1);
    }

    void OnNextPageEvent()
    {
        ShowLore(iChapter + 1);
    }
}
