/*
 * Shows the app version, device id and operating system on text meshes, and switches between a
 * play panel and an update panel. Awake registers the instance, hooks the update button to open a
 * fixed store address and shows the loading object, which PlayGame or GetUpdate hides again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class VersionUDID : MonoBehaviour
{
    public static VersionUDID VUDID;

    public Button3D UpdateButton;

    public string sVersion;
    public float fVersion;
    public TextMesh tmVersion;
    public TextMesh tmUDID;
    public TextMesh tmOS;

    public GameObject goPlayGame;
    public GameObject goGetUpdate;

    public bool bDebug;

    public GameObject goLoading;


    void Awake()
    {
        VUDID = this;

        if (UpdateButton != null)
        {
            UpdateButton.dButtonUp += GoToAppStore;
        }

        if(goLoading != null)
        {
            goLoading.SetActive(true);
        }
    }


    void OnDisable()
    {

    }


	void GoToAppStore () 
    {
        print("GoToAppStore()");

        String url = "market://details?id=com.example.questapp";
        Application.OpenURL(url);
	}



    // Use this for initialization
    void Start()
    {
        print("Version = " + TrackedBundleVersion.current);

        tmOS.text = SplitOS(SystemInfo.operatingSystem);

        // The id is read from the device only when GLOBAL.UDID is empty, so a value already stored
        // there is kept.
        if (GLOBAL.UDID == string.Empty)
        {  
            GLOBAL.UDID = SystemInfo.deviceUniqueIdentifier;
            print("DEVICE ID = " + GLOBAL.UDID);
        }

        tmUDID.text = "UDID#\n" + GLOBAL.UDID;
    }



    //Take the OS apart
    public string SplitOS(string os)
    {
        // Returns the text before the first "/", so "A/B" gives "A", and a string without a slash
        // comes back whole. The loop returns on its first pass, and only a non-blank part is
        // written to the console.
        string[] stringSeparators = new string[] { "/" };
        string[] result = os.Split(stringSeparators, StringSplitOptions.None);
        foreach (string s in result)
        {
            if (s.Trim() != string.Empty)
                Console.WriteLine(s);
            return s;
        }
        return string.Empty;
    }



    /// <summary>
    /// PlayGame and GetUpdate show opposite panels; both hide the loading object and then show the
    /// version.
    /// </summary>
    public void PlayGame()
    {
        if(goPlayGame != null)
        {
            goPlayGame.SetActive(true);
        }

        if (goGetUpdate != null)
        {
            goGetUpdate.SetActive(false);
        }

        if(goLoading != null)
        {
            goLoading.SetActive(false);
        }

        ShowVersion();
    }

    public void GetUpdate()
    {
        if (goPlayGame != null)
        {
            goPlayGame.SetActive(false);
        }

        if (goGetUpdate != null)
        {
            goGetUpdate.SetActive(true);
        }

        if (goLoading != null)
        {
            goLoading.SetActive(false);
        }

        ShowVersion();
    }

    public void ShowVersion()
    {
        tmVersion.text = string.Empty + TrackedBundleVersion.current;
        // Drops the last two characters, so 1.2.3 becomes 1.2 and shows as Version # 1.2; the text
        // needs at least two characters.
        sVersion = tmVersion.text.Remove(tmVersion.text.Length - 2, 2);
        tmVersion.text = "Version # " + sVersion;
    }





}
