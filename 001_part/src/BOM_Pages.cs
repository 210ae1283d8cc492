/*
 * Drives a paged book screen as a state machine over PageState. ChangeState records the page, sets
 * iStateIndex to its place in a 1..7 cycle and calls a per-page method that shows or hides a
 * shared set of content and button objects. Back, next, return and bonus-mode events arrive
 * through E's static events, subscribed in OnEnable. CycleState turns back and next into a step
 * around the cycle, with Tutorial3 as a side page that leads only to Game. In a lore excerpt scene
 * the book opens on Lore; otherwise it opens on Cover, which moves to Why on the deferred
 * CoverTouch or on any click or touch.
 */
using UnityEngine;

public class BOM_Pages : MonoBehaviour
{
    /// <summary>
    /// Set in both Awake and OnEnable, so it refers to the most recently awakened or enabled
    /// instance.
    /// </summary>
    public static BOM_Pages bom_pages;
    public PageState PS;
    /// <summary>
    /// The page on screen; the event handlers and CoverTouch decide what to do from this value.
    /// </summary>
    public PageState PS_Current;

    public GameObject goCover;
    public GameObject goWindow;
    public GameObject goWhyText;
    public GameObject goChapterText;
    public GameObject goTutorial;
    public GameObject goTutorial2;
    public GameObject goTutorial3;
    public GameObject goGameBoard;
    public GameObject goLore;
    public GameObject goButtonBack;
    public GameObject goButtonNext;
    public GameObject goButtonNextTutorial;
    public GameObject goButtonNextLore;
    public GameObject goButtonReturn;
    public GameObject goButtonReturnChapters;
    public GameObject goButtonReturnGame;
    public GameObject goReturnLore;
    public GameObject goReward;
    /// <summary>
    /// Position in the 1..7 cycle that CycleState steps through. ChangeState keeps it matched to
    /// PS_Current for every page except Tutorial3, which leaves the previous number in place.
    /// </summary>
    public int iStateIndex;

    /// <summary>
    /// When true the scene starts on Lore, and Lore() leaves every button untouched.
    /// </summary>
    public bool bLoreExcerptScene;

    private void Awake()
    {
        bom_pages = this;
    }

    private void Start()
    {
        // Cover is applied first, so PS_Current is Cover when the deferred CoverTouch runs; that
        // call then moves on to Why without waiting for input.
        if (bLoreExcerptScene==false)
        {
            ChangeState(PageState.Cover);
            Invoke("CoverTouch", 0f);
        }else if(bLoreExcerptScene==true)
        {
            // Back and Next do nothing from here because their handlers ignore the Lore page.
            ChangeState(PageState.Lore);
        }
    }

    /// <summary>
    /// Steps the page index by step and wraps it within 1..7. From 7, +1 gives 1, and from 1, -1 gives
    /// 7. Tutorial3 is a branch off this cycle, and any step from it goes to Game.
    /// </summary>
    private void CycleState(int step)
    {
        if (this.PS_Current == PageState.Tutorial3)
        {
            ChangeState(PageState.Game);
            E.e.EventCheck("StartBonusGame");
        }
        else
        {
            // Example: from Game (6) a Back step gives 5 and shows Tutorial2. From Cover (1) a
            // Back step gives 0, which wraps to 7 and shows Lore.
            this.iStateIndex = this.iStateIndex + step;
            if (this.iStateIndex < 1)
            {
                this.iStateIndex = 7;
            }
            if (this.iStateIndex > 7)
            {
                this.iStateIndex = 1;
            }
            // ChangeState sets iStateIndex again to the same number, so the index stays consistent
            // whether a page is reached by cycling or directly.
            switch (this.iStateIndex)
            {
                case 1:
                    ChangeState(PageState.Cover);
                    break;
                case 2:
                    ChangeState(PageState.Why);
                    break;
                case 3:
                    ChangeState(PageState.Chapters);
                    break;
                case 4:
                    ChangeState(PageState.Tutorial);
                    break;
                case 5:
                    ChangeState(PageState.Tutorial2);
                    break;
                case 6:
                    ChangeState(PageState.Game);
                    break;
                case 7:
                    ChangeState(PageState.Lore);
                    break;
            }
        }

    }

    public void ChangeState(PageState ps)
    {
        print("ChangeState() + " + ps);
        this.PS_Current = ps;
        // Apart from Lore, each page method sets the active state of every content and button
        // object except goReward, so the result depends only on the target page.
        switch (ps)
        {
            case PageState.Cover:
                Cover();
                this.iStateIndex = 1;
                break;
            case PageState.Why:
                Why();
                this.iStateIndex = 2;
                break;
            case PageState.Chapters:
                Chapters();
                this.iStateIndex = 3;
                break;
            case PageState.Tutorial:
                Tutorial();
                this.iStateIndex = 4;
                break;
            case PageState.Tutorial2:
                Tutorial2();
                this.iStateIndex = 5;
                break;
            case PageState.Tutorial3:
                // Tutorial3 sets no index: it sits outside the cycle, and CycleState checks for it
                // before using iStateIndex.
                Tutorial3();
                break;
            case PageState.Game:
                Game();
                this.iStateIndex = 6;
                break;
            case PageState.Lore:
                Lore();
                this.iStateIndex = 7;
                break;
        }
    }

    /// <summary>
    /// Only the cover art stays active and all buttons are hidden, so leaving the cover relies on
    /// CoverTouch.
    /// </summary>
    private void Cover()
    {
        print("Cover()");
        this.goCover.SetActive(true);
        this.goWindow.SetActive(false);
        this.goWhyText.SetActive(false);
        this.goChapterText.SetActive(false);
        this.goTutorial.SetActive(false);
        this.goTutorial2.SetActive(false);
        this.goTutorial3.SetActive(false);
        this.goGameBoard.SetActive(false);
        this.goLore.SetActive(false);
        this.goButtonBack.SetActive(false);
        this.goButtonNext.SetActive(false);
        this.goButtonNextTutorial.SetActive(false);
        this.goButtonNextLore.SetActive(false);
        this.goButtonReturn.SetActive(false);
        this.goButtonReturnChapters.SetActive(false);
        this.goButtonReturnGame.SetActive(false);
        this.goReturnLore.SetActive(false);
    }

    /// <summary>
    /// The cover stays visible under the Why text, with Next and Return offered; OnReturnPageEvent
    /// does nothing while this page is current.
    /// </summary>
    private void Why()
    {
        print("Why()");
        this.goCover.SetActive(true);
        this.goWindow.SetActive(false);
        this.goWhyText.SetActive(true);
        this.goChapterText.SetActive(false);
        this.goTutorial.SetActive(false);
        this.goTutorial2.SetActive(false);
        this.goTutorial3.SetActive(false);
        this.goGameBoard.SetActive(false);
        this.goLore.SetActive(false);
        this.goButtonBack.SetActive(false);
        this.goButtonNext.SetActive(true);
        this.goButtonNextTutorial.SetActive(false);
        this.goButtonNextLore.SetActive(false);
        this.goButtonReturn.SetActive(true);
        this.goButtonReturnChapters.SetActive(false);
        this.goButtonReturnGame.SetActive(false);
        this.goReturnLore.SetActive(false);
    }

    /// <summary>
    /// Shows the chapter window with only the return-to-chapters button, then schedules the reward
    /// check.
    /// </summary>
    private void Chapters()
    {
        print("Chapters()");
        this.goCover.SetActive(true);
        this.goWindow.SetActive(true);
        this.goWhyText.SetActive(false);
        this.goChapterText.SetActive(true);
        this.goTutorial.SetActive(false);
        this.goTutorial2.SetActive(false);
        this.goTutorial3.SetActive(false);
        this.goGameBoard.SetActive(false);
        this.goLore.SetActive(false);
        this.goButtonBack.SetActive(false);
        this.goButtonNext.SetActive(false);
        this.goButtonNextTutorial.SetActive(false);
        this.goButtonNextLore.SetActive(false);
        this.goButtonReturn.SetActive(false);
        this.goButtonReturnChapters.SetActive(true);
        this.goButtonReturnGame.SetActive(false);
        this.goReturnLore.SetActive(false);
        // Deferred with Invoke, so CompletedCheck runs after this layout is applied and can
        // replace the window and chapter text with the reward.
        Invoke("CompletedCheck", 0);
    }

    /// <summary>
    /// Tutorial and Tutorial2 show the game board under their overlay, with Back, the tutorial Next
    /// button and return to chapters.
    /// </summary>
    private void Tutorial()
    {
        print("Tutorial()");
        this.goCover.SetActive(false);
        this.goWindow.SetActive(false);
        this.goWhyText.SetActive(false);
        this.goChapterText.SetActive(false);
        this.goTutorial.SetActive(true);
        this.goTutorial2.SetActive(false);
        this.goTutorial3.SetActive(false);
        this.goGameBoard.SetActive(true);
        this.goLore.SetActive(false);
        this.goButtonBack.SetActive(true);
        this.goButtonNext.SetActive(false);
        this.goButtonNextTutorial.SetActive(true);
        this.goButtonNextLore.SetActive(false);
        this.goButtonReturn.SetActive(false);
        this.goButtonReturnChapters.SetActive(true);
        this.goButtonReturnGame.SetActive(false);
        this.goReturnLore.SetActive(false);
    }

    private void Tutorial2()
    {
        print("Tutorial2()");
        this.goCover.SetActive(false);
        this.goWindow.SetActive(false);
        this.goWhyText.SetActive(false);
        this.goChapterText.SetActive(false);
        this.goTutorial.SetActive(false);
        this.goTutorial2.SetActive(true);
        this.goTutorial3.SetActive(false);
        this.goGameBoard.SetActive(true);
        this.goLore.SetActive(false);
        this.goButtonBack.SetActive(true);
        this.goButtonNext.SetActive(false);
        this.goButtonNextTutorial.SetActive(true);
        this.goButtonNextLore.SetActive(false);
        this.goButtonReturn.SetActive(false);
        this.goButtonReturnChapters.SetActive(true);
        this.goButtonReturnGame.SetActive(false);
        this.goReturnLore.SetActive(false);
    }

    /// <summary>
    /// Only the tutorial Next button is offered; any Back or Next event still reaches CycleState,
    /// which sends a step from here to Game.
    /// </summary>
    private void Tutorial3()
    {
        print("Tutorial3()");
        this.goCover.SetActive(false);
        this.goWindow.SetActive(false);
        this.goWhyText.SetActive(false);
        this.goChapterText.SetActive(false);
        this.goTutorial.SetActive(false);
        this.goTutorial2.SetActive(false);
        this.goTutorial3.SetActive(true);
        this.goGameBoard.SetActive(true);
        this.goLore.SetActive(false);
        this.goButtonBack.SetActive(false);
        this.goButtonNext.SetActive(false);
        this.goButtonNextTutorial.SetActive(true);
        this.goButtonNextLore.SetActive(false);
        this.goButtonReturn.SetActive(false);
        this.goButtonReturnChapters.SetActive(false);
        this.goButtonReturnGame.SetActive(false);
        this.goReturnLore.SetActive(false);
    }

    /// <summary>
    /// Only the board and the return-to-game button are shown.
    /// </summary>
    private void Game()
    {
        print("Game()");
        this.goCover.SetActive(false);
        this.goWindow.SetActive(false);
        this.goWhyText.SetActive(false);
        this.goChapterText.SetActive(false);
        this.goTutorial.SetActive(false);
        this.goTutorial2.SetActive(false);
        this.goTutorial3.SetActive(false);
        this.goGameBoard.SetActive(true);
        this.goLore.SetActive(false);
        this.goButtonBack.SetActive(false);
        this.goButtonNext.SetActive(false);
        this.goButtonNextTutorial.SetActive(false);
        this.goButtonNextLore.SetActive(false);
        this.goButtonReturn.SetActive(false);
        this.goButtonReturnChapters.SetActive(false);
        this.goButtonReturnGame.SetActive(true);
        this.goReturnLore.SetActive(false);
    }

    /// <summary>
    /// goButtonBack, goButtonNext and goButtonNextTutorial are never set here, so they keep
    /// whatever the previous page left.
    /// </summary>
    private void Lore()
    {
        print("Lore()");
        this.goCover.SetActive(false);
        this.goWindow.SetActive(false);
        this.goWhyText.SetActive(false);
        this.goChapterText.SetActive(false);
        this.goTutorial.SetActive(false);
        this.goTutorial2.SetActive(false);
        this.goTutorial3.SetActive(false);
        // The board is optional on this page, unlike in the other page methods, which call
        // SetActive on it directly.
        if (goGameBoard !=null)
        {
            this.goGameBoard.SetActive(false);
        }
        this.goLore.SetActive(true);


        // In an excerpt scene no button is touched, leaving their scene setup as it is.
        if (!bLoreExcerptScene)
        {
            this.goButtonNextLore.SetActive(false);
            this.goButtonReturn.SetActive(false);
            this.goButtonReturnChapters.SetActive(false);
            this.goButtonReturnGame.SetActive(false);
            this.goReturnLore.SetActive(true);
        }
    }

    /// <summary>
    /// A held mouse button or any touch calls CoverTouch every frame; it only acts on Cover, so on
    /// other pages this has no effect.
    /// </summary>
    private void Update()
    {
        if (Input.GetMouseButton(0))
        {
            CoverTouch();
        }
        if (Input.touchCount >= 1)
        {
            CoverTouch();
        }
    }

    /// <summary>
    /// Acts once: after the move to Why, PS_Current is no longer Cover, so repeated calls from
    /// Update change nothing.
    /// </summary>
    private void CoverTouch()
    {
        if (this.PS_Current == PageState.Cover)
        {
            ChangeState(PageState.Why);
        }
    }

    /// <summary>
    /// Shows the reward only when GLOBAL.BNewRewardBOM is false and GLOBAL.BBOMComplete equals 2.
    /// The RewardsMenu event is sent before the window and chapter text are hidden and goReward is
    /// shown.
    /// </summary>
    private void CompletedCheck()
    {
        print("CompletedCheck()");
        print("GLOBAL.BBOMComplete " + GLOBAL.BBOMComplete);
        if (!GLOBAL.BNewRewardBOM & GLOBAL.BBOMComplete == 2)
        {
            print("EventCheck (RewardsMenu)");
            E.e.EventCheck("RewardsMenu");
            this.goWindow.SetActive(false);
            this.goChapterText.SetActive(false);
            this.goReward.SetActive(true);
        }
    }

    /// <summary>
    /// Restores the two objects CompletedCheck hides when it shows the reward; goReward itself is
    /// left as it is.
    /// </summary>
    private void ShowChapters()
    {
        print("ShowChapters()");
        this.goWindow.SetActive(true);
        this.goChapterText.SetActive(true);
    }

    /// <summary>
    /// These subscriptions are paired with the removals in OnDisable, so a disabled instance no
    /// longer responds to page events.
    /// </summary>
    private void OnEnable()
    {
        bom_pages = this;
        E.OnBackPageEvent += OnBackPageEvent;
        E.OnNextPageEvent += OnNextPageEvent;
        E.OnReturnPageEvent += OnReturnPageEvent;
        E.OnBonusModeEvent += OnBonusModeEvent;
    }

    private void OnDisable()
    {
        E.OnBackPageEvent -= OnBackPageEvent;
        E.OnNextPageEvent -= OnNextPageEvent;
        E.OnReturnPageEvent -= OnReturnPageEvent;
        E.OnBonusModeEvent -= OnBonusModeEvent;
    }

    /// <summary>
    /// Back and Next are ignored on Lore, so that page is left only through a direct ChangeState,
    /// such as the one in OnReturnPageEvent.
    /// </summary>
    private void OnBackPageEvent()
    {
        if (this.PS_Current != PageState.Lore)
        {
            CycleState(-1);
        }
    }

    private void OnNextPageEvent()
    {
        if (this.PS_Current != PageState.Lore)
        {
            CycleState(1);
        }
    }

    /// <summary>
    /// From any page except Why, including Lore and Tutorial3, Return jumps straight to Chapters.
    /// </summary>
    private void OnReturnPageEvent()
    {
        if (this.PS_Current != PageState.Why)
        {
            ChangeState(PageState.Chapters);
        }
    }

    /// <summary>
    /// Bonus mode opens Tutorial3 from whatever page is current, and iStateIndex keeps that page's
    /// number.
    /// </summary>
    private void OnBonusModeEvent()
    {
        ChangeState(PageState.Tutorial3);
    }
}
