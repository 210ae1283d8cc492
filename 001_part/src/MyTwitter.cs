/*
 * Checks Twitter quests: whether the player follows a given account, or whether a post went out,
 * and then reports the quest to the server. After login, a follow quest asks TwitterManager for
 * the user's id. When the id arrives, the follow quest's StateCheck runs. GetFollowing fetches up
 * to 5000 followed ids, and CheckFollowing looks for the quest's type_extra among them. A
 * confirmed follow or a finished post leads to TWQuest, which sends the BadgeCheck request and, on
 * a non-empty reply, asks JSON.J to check completion.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MyTwitter : MonoBehaviour {

    #region Variables
    /// <summary>
    /// Which of tfq and tpq is set decides the kind of quest; OnEnable and loginSucceeded branch on
    /// them.
    /// </summary>
    public TwitterFollowQuest tfq;
    public TwitterPostQuest tpq;

    public bool bGetFollowing = false;
    public bool bCheckFollowing = false;
    public bool bHaveID_STR = false;
    public bool bBeenToWebsite = false;
    public string sFollowingID;

    public string twitter_str_id;

    public string[] post;
    /// <summary>
    /// Set after the first failed follow check and cleared once a check ends in a result, so each
    /// failed fetch is retried only once.
    /// </summary>
    bool bDoubleChecked;
    #endregion

    #region Delegates
    private void OnEnable() {
        TwitterManager.dOnIDRequest += HasID;
        TwitterManager.dOnFollowingRequest += CheckFollowing;

        // A follow quest ends on TwitterManager's post-request event, while a post quest ends on
        // the post-succeeded event; both lead to FinishPost.
        if (tfq != null) {
            TwitterManager.dOnPostRequest += FinishPost;
        }

        if (tpq != null) {
            TwitterManager.dOnPostSucceeded += FinishPost;  
        }

        TwitterManager.loginSucceededEvent += loginSucceeded; 
    }

    private void OnDisable() {
        TwitterManager.dOnIDRequest -= HasID;
        TwitterManager.dOnFollowingRequest -= CheckFollowing;

        if (tfq != null) {
            TwitterManager.dOnPostRequest -= FinishPost;
        }

        if (tpq != null) {
            TwitterManager.dOnPostSucceeded -= FinishPost;
        }

        TwitterManager.loginSucceededEvent -= loginSucceeded;   
    }
    #endregion
    
    #region Twitter Setup
    public void requestSucceededEvent(object response) {
        Debug.Log("requestSucceededEvent()");
    }

    void requestFailedEvent(string error) {
        Debug.Log("requestFailedEvent() " + error);
    }

    public void loginSucceeded(string username) {
        Debug.Log("loginSucceeded() " + username);

        if (tfq != null) {
            GetID();
        }

        if (tpq != null) {
            tpq.StateCheck();
        }
    }
    #endregion

    #region Twitter Check Follow
    public void GetID() {
        Debug.Log("GetID()");

        // The bIDRequest flag is set before the request, presumably so TwitterManager can tell
        // which request the response belongs to; bFollowingRequest and bPostRequest are set the
        // same way below.
        TwitterManager.bIDRequest = true;

        var parameters = new Dictionary<string, string>();

        TwitterAndroid.performRequest("get", "/1.1/account/verify_credentials.json", parameters);
    }

    void HasID() {
        print("HasID()");

        if(tfq != null) {
            tfq.StateCheck();
        }
    }

    public void GetFollowing() {
        Debug.Log("GetFollowing()");
        Debug.Log("id string = " + TwitterManager.id_str);

        // The id is read from TwitterManager before ClearIDs runs.
        twitter_str_id = TwitterManager.id_str;
        bHaveID_STR = true;

        TwitterManager.ClearIDs();
        TwitterManager.bFollowingRequest = true;
        TwitterManager.bFollowingRequestDebug = false;
        twitter_str_id = TwitterManager.id_str;

        var parameters = new Dictionary<string, string>();
        parameters.Add("user_id", twitter_str_id);
        // The request asks for at most 5000 followed ids in one page.
        parameters.Add("count", "5000");

        TwitterAndroid.performRequest("get", "/1.1/friends/ids.json", parameters);

        bCheckFollowing = true;
    }

    void CheckFollowing() {
        Debug.Log("CheckFollowing()");
        sFollowingID = GLOBAL.CurrentQuest.type_extra;
        Debug.Log("sFollowingID = " + sFollowingID);

        // The account to follow comes from the current quest's type_extra, so this compares the
        // quest's account id against the fetched list.
        bool followed = TwitterManager.CheckFollowing(sFollowingID);
        Debug.Log("followed = " + followed);

        if (followed == true) {
            FinishPost();
        }
        if (followed == false) {
            Debug.Log("NOT Followed!");
            // A miss retries the whole fetch once, after 2 seconds; a second miss asks JSON.J for
            // the quest's state, which reports it not completed.
            if (!bDoubleChecked) {
                bDoubleChecked = true;
                DoubleCheck();
                return;
            }
            JSON.J.CheckCompleted();
        }
        bDoubleChecked = false;
    }

    public void DoubleCheck() {
        print("DoubleCheck()");
        // Invoke finds GetFollowing by its name as a string, so renaming that method stops the
        // retry without a compile error.
        Invoke("GetFollowing", 2);
    }
    #endregion

    #region Post
    public void postUpdate() {
        string url = GLOBAL.CurrentQuest.url;
        Debug.Log("PostUpdate() = " + url);

        TwitterManager.bPostRequest = true;
        var parameters = new Dictionary<string, string>();
        // The status text posted is the current quest's url.
        parameters.Add("status", url);

        TwitterAndroid.performRequest("post", "/1.1/statuses/update.json", parameters);
    }

    void FinishPost() {
        Debug.Log("FinishPost()");
        Debug.Log("SEND TWITTER QUEST");
        TWQuest();
    }
    #endregion

    #region TWQuest
    public void TWQuest() {
        Debug.Log("TWQuest()");

        string url = string.Empty;

        // The BadgeCheck address is built only outside debug builds, from the session id, the
        // quest id and the device type; debug builds send an empty url.
        if (Debug.isDebugBuild) {
        } else {
            url = "http://quests.example/BadgeCheck/?sid=" +
                JSON.J.sid + "&qID=" + GLOBAL.CurrentQuest.quest_id +
                    "&twid=&device=" + JSON.J.deviceType;
        }

        print("BadgeCheck for quest " + GLOBAL.CurrentQuest.quest_id);

        WWW www = new WWW(url);
        StartCoroutine(WaitForUrl(www));
    }

    IEnumerator WaitForUrl(WWW www) {
        yield return www;

        Debug.Log("Finished Download");

        // A request error goes to JSON.J.ErrorCheck. An error-free but empty reply triggers
        // nothing, so the quest stays open.
        if (!string.IsNullOrEmpty(www.error)) {
            JSON.J.ErrorCheck(www.error);
        }

        if (string.IsNullOrEmpty(www.error)) {
            Debug.Log(www.text);

            if (www.text != string.Empty) {
                JSON.J.CheckCompleted();
            }
        }
    }
    #endregion
}
