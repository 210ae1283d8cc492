/*
 * Drives menu windows, scene changes and the scan-to-reward flow in response to E's static events,
 * and registers itself as UI.ui. Scene events go through GoToScene, which shows the loading object
 * and loads a named level. Window events go through OpenWindow and CloseWindow, which track a
 * single open window in goOpenWindow. A scan request leads to Load3DScene, which may add a
 * numbered scene, then shows a success panel and completes the quest. bLoaded and bQuestComplete
 * make loading and quest completion happen at most once per component.
 */
using UnityEngine;

public class UI : MonoBehaviour
{
    public static UI ui;

    public GameObject goOpenWindow; //current open window

    public GameObject goAcceptMission;
    public GameObject goMissionDescription;
    public GameObject goLoading;
    public GameObject goRoadMap;
    public int missionnum;
    /// <summary>
    /// Set by OpenWindow and cleared by CloseWindow, including on the OpenWindow(go, false) path.
    /// </summary>
    public bool bWindowOpen;

    public GameObject goRewardsGroup;

    public GameObject goScanSuccess;
    public GameObject goScanSuccessSmall;
    public GameObject goQuitGame;
    public GameObject goFBError;
    public GameObject goBackArrow;
    public GameObject goReadyToScan;

    public GameObject goRewards;
    public GameObject goColorChoice;
    public GameObject goWinLoose;

    /// <summary>
    /// True only while goColorChoice was the last window opened; CloseWindow clears it.
    /// </summary>
    public bool bChooseColor;

    public TextMesh tmMissionNum;
    public GameObject goScanButton;
    public GameObject goLoreButton;
    public GameObject goLoreActive;
    public GameObject goPlayMovie;
    public Renderer reLoreButton;
    public Texture[] txLoreState;
    public GameObject goHelpText;

    public int MissionNumber;

    public Renderer reQuestComplete;

    public GameObject goPlayButton;
    public GameObject goNewReward;

    public GameObject goLoadingSpheres;

    public bool bReadyToScan;

    /// <summary>
    /// Set once Load3DScene runs and never cleared in this class, so later scan requests are
    /// ignored.
    /// </summary>
    public bool bLoaded;
    /// <summary>
    /// Guards MissionComplete so that the quest is reported once; OpenWindow also copies this flag
    /// onto reQuestComplete.
    /// </summary>
    public bool bQuestComplete;


    private void Awake()
    {
        ui = this;
    }


    void Start()
    {
        // tmMissionNum is optional; for quest number 7 it shows "Quest 7".
        if (tmMissionNum != null)
        {
            missionnum = GLOBAL.IQuestNumber;
            tmMissionNum.text = "Quest " + missionnum;
        }

    }


    private void FBError()
    {
        print("Got Message Javascript");
        // Goes through OpenWindow, so any window already open is hidden first.
        OpenWindow(goFBError, true);
    }


    void OnLevelWasLoaded()
    {
        // Hides the quest-complete marker after each level load; MissionComplete or the next
        // OpenWindow turns it back on from bQuestComplete.
        if (reQuestComplete != null)
        {
            reQuestComplete.enabled = false;
        }
    }


    /// <summary>
    /// Shows the back arrow again and hides the tracked window; goOpenWindow still refers to that
    /// window afterwards.
    /// </summary>
    public void CloseWindow()
    {
        if (goBackArrow != null)
        {
            goBackArrow.SetActive(true);
        }

        if (goOpenWindow != null)
        {
            goOpenWindow.SetActive(false);
        }

        // Right after SetActive(false), activeInHierarchy reads false, so the flag clears whether
        // or not a window was tracked.
        if (goOpenWindow == null || !goOpenWindow.activeInHierarchy)
        {
            bWindowOpen = false;
        }

        bChooseColor = false;
    }


    public void OpenWindow(GameObject go, bool onoff)
    {
        // Only an object named Group_Scan hides the back arrow; CloseWindow shows it again.
        if (goBackArrow != null && go.name == "Group_Scan")
        {
            goBackArrow.SetActive(false);
        }

        bWindowOpen = true;

        // The previous window is hidden before go is set, so reopening the same object leaves it
        // active.
        if (goOpenWindow != null) { goOpenWindow.SetActive(false); }
        go.SetActive(onoff);

        if (onoff)
        {
            goOpenWindow = go;
            if (go == goColorChoice) { bChooseColor = true; }
        }
        // On the closing path go has just been deactivated, and CloseWindow resets the back arrow
        // and the flags, undoing the bWindowOpen set above.
        if (!onoff)
        {
            CloseWindow();
            if (go == goColorChoice) { bChooseColor = false; }
        }



        // The quest-complete renderer shows whether this scene's quest has been completed.
        if (reQuestComplete != null)
        {
            reQuestComplete.enabled = bQuestComplete;
        }

        // goNewReward is used without a null check, so any scene that opens goPlayMovie must
        // assign it.
        if (go == goPlayMovie)
        {		
            goNewReward.SetActive(true);
        }

    }




    /// <summary>
    /// Does nothing once bLoaded is set; otherwise a true value schedules Load3DScene one second
    /// later, and bReadyToScan follows the last value passed in.
    /// </summary>
    private void ScanButton(bool onoff)
    {
        print("ScanButton " + bLoaded);
		if (!bLoaded)
        {
            if (onoff)
            {
                print("UI ScanButton");
                // Turning the scan off within that second cancels the load.
                Invoke("Load3DScene", 1.0f);
            }
            else
            {
                CancelInvoke("Load3DScene");
            }
            bReadyToScan = onoff;
        }
    }


    private void Load3DScene()
    {
        print("Load3DScene()");

		if (!bLoaded) 
        {
            bLoaded = true;

            // The three listed quest lines load no extra scene, and neither do quests 58 and 64.
            // Every other quest adds "Scene" plus a level number without unloading the current
            // scene.
            if (GLOBAL.SQuestLine != "MeltaTo_Q2_" && GLOBAL.SQuestLine != "Phase2_Q1_" && GLOBAL.SQuestLine != "Phase2_Q2_")
            {
                MissionNumber = GLOBAL.IQuestNumber;

				if (MissionNumber != 58 && MissionNumber != 64)
				{
	                // Remaps: 22 and 55 load Scene1, 53 loads Scene12 and 54 loads Scene5; any
	                // other number, for example 30, loads Scene30.
	                int iLoadLevel = MissionNumber;

	                //Reload the wrong level
	                if (MissionNumber == 22) { iLoadLevel = 1; }

	                if (MissionNumber == 53) { iLoadLevel = 12; }
	                if (MissionNumber == 54) { iLoadLevel = 5; }
	                if (MissionNumber == 55) { iLoadLevel = 1; }

	                Application.LoadLevelAdditive("Scene" + iLoadLevel);
	                Debug.Log("Loading complete");
				}
            }
            // These three calls run for every quest line, including lines that loaded no scene.
            E.e.EventCheck("LoadedAnimation");
			ScanSuccess();
            MissionComplete(); 
        }	
    }


    /// <summary>
    /// A false value shows txLoreState[1] and a true value shows txLoreState[0], while goLoreActive
    /// follows onoff; the array needs two textures.
    /// </summary>
    private void LoreState(bool onoff)
    {
        goLoreActive.SetActive(onoff);
        //Hide
        if (onoff == false)
        {
            reLoreButton.material.mainTexture = txLoreState[1];
        }
        else if (onoff == true)
        {
            reLoreButton.material.mainTexture = txLoreState[0];
        }
    }


    private void ScanSuccess()
    {
        MissionNumber = GLOBAL.IQuestNumber;
        print("MissionNumber " + MissionNumber);


        print("ScanSuccess()");
        goHelpText.SetActive(false);

        // For the web and Phase2 quest lines, quests 53 to 55 get the small success panel and all
        // other quests get the full one; quest 74 also opens a fixed web address through
        // Application.OpenURL. Any other quest line shows the lore button instead.
        if (GLOBAL.SQuestLine == "WebQuests_Q1_" || GLOBAL.SQuestLine == "WebQuests_Q2_" || GLOBAL.SQuestLine == "Phase2_Q1_" || GLOBAL.SQuestLine == "Phase2_Q2_")
        {
            print("ScanSuccess IF");
            if (MissionNumber != 53 && MissionNumber != 54 && MissionNumber != 55)
            {
                goScanSuccess.SetActive(true);
            }
           
			if(MissionNumber == 74)
			{	
				print ("MissionNumber 74");
				goScanSuccess.SetActive(true);
				Application.OpenURL ("http://www.youtube.com/watch?v=TjvYIV4B5jg&list=PLbCPvdjOe6W01lfDoX4cL0Lxhhgd7H14Y&feature=c4-overview-vl");
			}

            if (MissionNumber == 53 || MissionNumber == 54 || MissionNumber == 55)
            {
                goScanSuccessSmall.SetActive(true);
            }
        }
        else
        {
            print("ScanSuccess ELSE");
            goLoreButton.SetActive(true);
        }

    }


    private void MissionComplete()
    {
        print("bQuestComplete = " + bQuestComplete);
        // Only the first call reports the quest; later calls only print the flag.
        if (!bQuestComplete)
        {
            bQuestComplete = true;
            print("MissionComplete()");

            // This sets the renderer on directly; a later OpenWindow call keeps it on.
            if (reQuestComplete != null)
            {
                reQuestComplete.enabled = true;
            }

            JSON.J.CompleteQuest();
        }
    }
	    
   
       
    private void WebQuestDescScene()
    {
        // The flag is tested against 1 before it is set, so the first visit to a quest line shows
        // _WebQuestDesc and every later visit goes to 2_QuestRoad; other quest lines do nothing.
        switch (GLOBAL.SQuestLine)
        {
            case "WebQuests_Q1_":
                if (GLOBAL.WebQuest1Desc == 1)
                {
                    GoToScene("2_QuestRoad");
                }
                
                if (GLOBAL.WebQuest1Desc == 0)
                {
                    GLOBAL.WebQuest1Desc = 1;
                    GoToScene("_WebQuestDesc");
                }

                break;

            case "WebQuests_Q2_":
                if (GLOBAL.WebQuest2Desc == 1)
                {
                    GoToScene("2_QuestRoad");
                }

                if (GLOBAL.WebQuest2Desc == 0)
                {
                    GLOBAL.WebQuest2Desc = 1;
                    GoToScene("_WebQuestDesc");
                }

                break;
        }
    }

    /// <summary>
    /// Shows the loading object, then Application.LoadLevel replaces the current scene. For
    /// 3_ARCamera it also hides goOpenWindow, which requires an earlier OpenWindow call to have set
    /// it.
    /// </summary>
    private void GoToScene(string scene)
    {
        print("GoToScene() " + scene);
        goLoading.SetActive(true);
        if (scene == "3_ARCamera") { goOpenWindow.SetActive(false); goLoading.SetActive(true); }
        print("GoToScene() " + scene);
        Application.LoadLevel(scene);
    }


    private void ColorPick()
    {
        print("UI ColorPick");
        // Invoke with zero delay hands CloseWindow to Unity's invoke scheduling instead of running
        // it inside the event call.
        Invoke("CloseWindow", 0.0f);
    }

	/// <summary>
	/// Each subscription has a matching removal in OnDisable. E's events are reached through the
	/// type, so a handler left attached would keep this object referenced; add any new handler to
	/// both lists.
	/// </summary>
	void OnEnable() 
    {
		E.OnJsonStartDownloadingEvent += PlayButtonOff;
		E.OnJsonDoneDownloadingEvent += PlayButtonOn;
		E.OnMenuSceneEvent += OnMenuSceneEvent;
        E.OnQuestSceneEvent += OnQuestSceneEvent;
        E.OnQuestRoadSceneEvent += OnQuestRoadSceneEvent;
        E.OnARSceneEvent += OnARSceneEvent;
        E.OnBOMSceneEvent += OnBOMSceneEvent;
        E.OnMoreSceneEvent += OnMoreSceneEvent;
        E.OnRewardsSceneEvent += OnRewardsSceneEvent;
        E.OnLegalSceneEvent += OnLegalSceneEvent;
		E.OnWebQuestDescSceneEvent += OnWebQuestDescSceneEvent;
		E.OnMiniGameSceneEvent += OnMiniGameSceneEvent;
		E.OnMatch3SceneEvent += OnMatch3SceneEvent;
        E.OnNewsMenuSceneEvent += OnNewsMenuSceneEvent;
        E.OnNewsFeedSceneEvent += OnNewsFeedSceneEvent;
        E.OnYoutubeFeedSceneEvent += OnYoutubeFeedSceneEvent;
		E.OnMissionCheckEvent += OnMissionCheckEvent;
		E.OnDeclineMissionEvent += OnDeclineMissionEvent;
		E.OnCloseWindowEvent += OnCloseWindowEvent;
        E.OnRewardsMenuEvent += OnRewardsMenuEvent;
        E.OnQuitGameEvent += OnQuitGameEvent;
        E.OnReadyToScanEvent += OnReadyToScanEvent;
        E.OnScanOnEvent += OnScanOnEvent;
        E.OnScanOffEvent += OnScanOffEvent;
        E.OnScanImageEvent += OnScanImageEvent;
        E.OnMissionCompleteEvent += OnMissionCompleteEvent;
        E.OnLoadMovieEvent += OnLoadMovieEvent;
        E.OnLoadedAnimationEvent += OnLoadedAnimationEvent;
        E.OnColorChoiceEvent += OnColorChoiceEvent;
        E.OnColorPickEvent += OnColorPickEvent;
        E.OnWinLooseEvent += OnWinLooseEvent;
    }
	void OnDisable() 
    {
		E.OnJsonStartDownloadingEvent -= PlayButtonOff;
		E.OnJsonDoneDownloadingEvent -= PlayButtonOn;
		E.OnMenuSceneEvent -= OnMenuSceneEvent;
        E.OnQuestSceneEvent -= OnQuestSceneEvent;
        E.OnQuestRoadSceneEvent -= OnQuestRoadSceneEvent;
        E.OnARSceneEvent -= OnARSceneEvent;
        E.OnBOMSceneEvent -= OnBOMSceneEvent;
        E.OnMoreSceneEvent -= OnMoreSceneEvent;
        E.OnRewardsSceneEvent -= OnRewardsSceneEvent;
        E.OnLegalSceneEvent -= OnLegalSceneEvent;
		E.OnWebQuestDescSceneEvent -= OnWebQuestDescSceneEvent;
		E.OnMiniGameSceneEvent -= OnMiniGameSceneEvent;
		E.OnMatch3SceneEvent -= OnMatch3SceneEvent;
        E.OnNewsMenuSceneEvent -= OnNewsMenuSceneEvent;
        E.OnNewsFeedSceneEvent -= OnNewsFeedSceneEvent;
        E.OnYoutubeFeedSceneEvent -= OnYoutubeFeedSceneEvent;
		E.OnMissionCheckEvent -= OnMissionCheckEvent;
		E.OnDeclineMissionEvent -= OnDeclineMissionEvent;
		E.OnCloseWindowEvent -= OnCloseWindowEvent;
        E.OnRewardsMenuEvent -= OnRewardsMenuEvent;
        E.OnQuitGameEvent -= OnQuitGameEvent;
        E.OnReadyToScanEvent -= OnReadyToScanEvent;
        E.OnScanOnEvent -= OnScanOnEvent;
        E.OnScanOffEvent -= OnScanOffEvent;
        E.OnScanImageEvent -= OnScanImageEvent;
        E.OnMissionCompleteEvent -= OnMissionCompleteEvent;
        E.OnLoadMovieEvent -= OnLoadMovieEvent;
        E.OnLoadedAnimationEvent -= OnLoadedAnimationEvent;
        E.OnColorChoiceEvent -= OnColorChoiceEvent;
        E.OnColorPickEvent -= OnColorPickEvent;
        E.OnWinLooseEvent -= OnWinLooseEvent;
    }

    /// <summary>
    /// The play button is hidden on the start-downloading event and shown on the done-downloading
    /// event; both handlers accept a scene that has no play button.
    /// </summary>
    private void PlayButtonOn()
    {
        if (goPlayButton != null)
        {
            goPlayButton.SetActive(true);
        }
    }

    private void PlayButtonOff()
    {
        if (goPlayButton != null)
        {
            goPlayButton.SetActive(false);
        }
    }

	/// <summary>
	/// Each handler maps one event to a fixed scene name or window; each scene name must match a
	/// level included in the build.
	/// </summary>
	private void OnMenuSceneEvent() { GoToScene("0_MainMenu"); }
	private void OnQuestSceneEvent() { GoToScene("1_Quests"); }
	private void OnQuestRoadSceneEvent() { GoToScene("2_QuestRoad"); }
	private void OnARSceneEvent() { GoToScene("3_ARCamera"); }
	private void OnBOMSceneEvent() { GoToScene("4_BookOfMagic"); }
	private void OnMoreSceneEvent() { GoToScene("5_More"); }
	private void OnRewardsSceneEvent() { GoToScene("6_Rewards"); }
	private void OnLegalSceneEvent() { GoToScene("_Legal"); }
	private void OnWebQuestDescSceneEvent() { WebQuestDescScene(); }
	private void OnMiniGameSceneEvent() { GoToScene("8_MiniGame"); }
	private void OnMatch3SceneEvent() { GoToScene("7_MatchThree"); }
    private void OnNewsMenuSceneEvent() { GoToScene("11_NewsMenu");}
    private void OnNewsFeedSceneEvent() { GoToScene("9_NewsFeed");}
    private void OnYoutubeFeedSceneEvent() { GoToScene("10_YoutubeFeed"); }
	private void OnMissionCheckEvent() { print("MissionCheck UI"); OpenWindow(goAcceptMission, true);}
	/// <summary>
	/// Declining reuses OpenWindow with false, which hides the accept window and runs CloseWindow.
	/// </summary>
	private void OnDeclineMissionEvent() { OpenWindow(goAcceptMission, false); }
	private void OnCloseWindowEvent() { CloseWindow(); }
    private void OnRewardsMenuEvent() { OpenWindow(goRewards, true);}
    private void OnQuitGameEvent() { OpenWindow(goQuitGame, true);}
    private void OnReadyToScanEvent() { OpenWindow(goReadyToScan, true);}
    private void OnScanOnEvent() { print("ScanButton On"); ScanButton(true); }
    private void OnScanOffEvent() { print("ScanButton Off"); ScanButton(false); }
    /// <summary>
    /// Loads straight away, skipping ScanButton's one-second delay; bLoaded still stops a second
    /// load.
    /// </summary>
    private void OnScanImageEvent() { Load3DScene(); }
    private void OnMissionCompleteEvent() { MissionComplete(); }
    private void OnLoadMovieEvent() { print("OnLoadMovieEvent UI"); OpenWindow(goPlayMovie, true);}
    private void OnLoadedAnimationEvent() { print("OnLoadedAnimationEvent()"); ScanSuccess(); }
    private void OnColorChoiceEvent() { OpenWindow(goColorChoice, true);}
    private void OnColorPickEvent() { ColorPick(); }
    private void OnWinLooseEvent() { print("UI WinLoose");OpenWindow(goWinLoose, true);}
	
}
