/*
 * Shows the badge for the current quest and switches it between a completed look and a failed
 * look. On enable it subscribes to E's badge events and defers ShowBadge. ShowBadge reads the
 * quest line, order and quest number from GLOBAL, loads the matching badge texture and schedules
 * BadgeComplete when the current quest's locked value is 2. BadgeComplete and BadgeFail restyle
 * the same renderers and texts, and BadgeComplete also relabels scan buttons or calls
 * MissionWindow.MW.Completed, depending on the quest line. Quiz quest lines are styled through
 * QuizShowBadge and QuizBadgeFail, and completion events are ignored for them.
 */
using UnityEngine;

public class Badge : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it points at the last Badge to awaken.
    /// </summary>
    public static Badge badge;
    public Renderer reBadgeTexture;
    public TextMesh tmResults;
    public int MissionNumber;
    public int OrderNumber;
    public string Questline;
    public GameObject goComplete;
    public GameObject goScan;
    public GameObject goScanLanyard;
    public GameObject goSocial;
    public TextMesh tmScanText;
    public TextMesh tmScanLanyardText;
    /// <summary>
    /// Set by BadgeComplete and cleared by ResetBadgeComplete, Update and OnDisable, so it stays
    /// true only briefly.
    /// </summary>
    public bool bBadgeComplete;
    public Renderer reBadgeBG;
    public GameObject goSparkleParticles;

    private void Awake()
    {
        badge = this;
    }

    private void OnEnable()
    {
        E.OnBadgeCompleteEvent += OnBadgeCompleteEvent;
        E.OnBadgeFailEvent += OnBadgeFailEvent;
        // Deferred with Invoke rather than called here, so ShowBadge reads GLOBAL after this
        // enable call returns.
        Invoke("ShowBadge", 0.0f);
    }

    private void OnDisable()
    {
        E.OnBadgeCompleteEvent -= OnBadgeCompleteEvent;
        E.OnBadgeFailEvent -= OnBadgeFailEvent;
        this.bBadgeComplete = false;
    }

    private void OnBadgeCompleteEvent()
    {
        // Completion is skipped only for these two quiz quest line names, matched exactly; any
        // other value, including an unlisted line, restyles the badge.
        if (this.Questline != "QuizQuest_Q1_" & this.Questline != "QuizQuest_Q2_")
        {
            BadgeComplete();
        }
    }

    private void OnBadgeFailEvent()
    {
        BadgeFail();
    }

    private void ShowBadge()
    {
        Debug.Log("ShowBadge()");
        this.Questline = GLOBAL.SQuestLine;
        this.OrderNumber = GLOBAL.OrderNumber;
        this.MissionNumber = GLOBAL.IQuestNumber;
        print("order number = " + this.OrderNumber);
        // A quest line not listed here leaves the previous texture on the badge.
        switch (this.Questline)
        {
            case "QUAMEVIKLive_Q1_":
                // Each quest line has its own offset into the badge_N textures. QUAMEVIKLive_Q1_
                // uses the quest number directly. The Q2 and WebQuests lines use order number + 1,
                // so order 0 loads badge_1. Phase2 lines use order number + 23, so order 0 loads
                // badge_23.
                this.reBadgeTexture.material.mainTexture = Resources.Load("Badges/badge_" + this.MissionNumber) as Texture;
                break;
            case "QUAMEVIKLive_Q2_":
                this.reBadgeTexture.material.mainTexture = Resources.Load("Badges/badge_" + (this.OrderNumber + 1)) as Texture;
                break;
            case "WebQuests_Q1_":
                this.reBadgeTexture.material.mainTexture = Resources.Load("Badges/badge_" + (this.OrderNumber + 1)) as Texture;
                break;
            case "WebQuests_Q2_":
                this.reBadgeTexture.material.mainTexture = Resources.Load("Badges/badge_" + (this.OrderNumber + 1)) as Texture;
                break;
            case "Phase2_Q1_":
                this.reBadgeTexture.material.mainTexture = Resources.Load("Badges/badge_" + (this.OrderNumber + 23)) as Texture;
                break;
            case "Phase2_Q2_":
                this.reBadgeTexture.material.mainTexture = Resources.Load("Badges/badge_" + (this.OrderNumber + 23)) as Texture;
                break;
        }
        // locked is held as text and parsed here, and int.Parse throws on a value that is not a
        // whole number. Only 2 leads to the completed look.
        if (int.Parse(GLOBAL.CurrentQuest.locked) == 2)
        {
            Invoke("BadgeComplete", 0f);
        }
    }

    public void QuizShowBadge(int questionnum, string gamecode)
    {
        // Only gamecode picks the texture; questionnum does not affect it, and codes other than
        // eq1 and eq2 leave the texture unchanged.
        switch (gamecode)
        {
            case "eq1":
                this.reBadgeTexture.material.mainTexture = Resources.Load("EQ_badge") as Texture;
                break;
            case "eq2":
                this.reBadgeTexture.material.mainTexture = Resources.Load("EQ2_badge") as Texture;
                break;
        }
    }

    public void BadgeComplete()
    {
        print("BadgeComplete()");
        this.bBadgeComplete = true;
        // Full alpha undoes the 0.3 transparency that BadgeFail applies.
        this.reBadgeTexture.material.color = new Vector4(1f, 1f, 1f, 1f);
        this.reBadgeBG.material.mainTexture = Resources.Load("GoldBadge") as Texture;
        this.goSparkleParticles.SetActive(true);
        this.tmResults.text = "Achievement Complete";
        // Taken again from GLOBAL rather than from the value ShowBadge stored.
        this.Questline = GLOBAL.SQuestLine;
        switch (this.Questline)
        {
            case "QUAMEVIKLive_Q1_":
                this.tmScanText.text = "Replay";
                break;
            case "QUAMEVIKLive_Q2_":
                this.tmScanLanyardText.text = "Replay";
                break;
            case "WebQuests_Q1_":
                print("WebQuests_Q1_");
                MissionWindow.MW.Completed();
                break;
            case "WebQuests_Q2_":
                print("WebQuests_Q2_");
                MissionWindow.MW.Completed();
                break;
            case "Phase2_Q1_":
                print("Phase2_Q1_");
                MissionWindow.MW.Completed();
                break;
            case "Phase2_Q2_":
                print("Phase2_Q2_");
                MissionWindow.MW.Completed();
                break;
        }
        // The flag is cleared by the deferred ResetBadgeComplete, or earlier by Update if that
        // runs first.
        Invoke("ResetBadgeComplete", 0f);
    }

    private void ResetBadgeComplete()
    {
        this.bBadgeComplete = false;
    }

    private void BadgeFail()
    {
        print("BadgeFail()");
        // Restores the plain background, hides the completion effects and sets both scan labels
        // back to Scan after BadgeComplete may have changed them to Replay.
        this.reBadgeBG.material.mainTexture = Resources.Load("Badge") as Texture;
        this.goSparkleParticles.SetActive(false);
        this.goComplete.SetActive(false);
        this.reBadgeTexture.material.color = new Vector4(1, 1, 1, 0.3f);
        this.tmResults.text = "Not Complete";
        this.tmScanText.text = "Scan";
        this.tmScanLanyardText.text = "Scan";
    }

    public void QuizBadgeFail()
    {
        print("QuizBadgeComplete()");
        // The missed-question image replaces the badge texture at full opacity.
        this.reBadgeTexture.material.color = new Vector4(1, 1, 1, 1);
        this.reBadgeTexture.material.mainTexture = Resources.Load("Missed_Question") as Texture;
    }

    private void Update()
    {
        // Clears bBadgeComplete the first frame it is found set, logging when it does.
        if (this.bBadgeComplete)
        {
            print("UPDATE UPDATE");
            this.bBadgeComplete = false;
        }
    }
}
