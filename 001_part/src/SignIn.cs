/*
 * Runs a sign-in panel. LogInQuest opens it when the player is not connected. The username and
 * password buttons open a touch keyboard, and Update copies its text into sUsername or sPassword
 * every frame. ReadyCheck enables the log-in button only once both fields are non-empty. LogIn
 * swaps the window for a yes/no prompt, and Yes shows loading spheres and posts the credentials.
 * Results then receives the outcome: it shows the error or success menu, stores the credentials on
 * success and fires dOnSuccess or dOnFail. Retry returns to the window, while Success and Close
 * both end in CloseSignIn.
 */
using UnityEngine;

public class SignIn : MonoBehaviour
{

    /// <summary>
    /// Set in Awake to the latest instance, so other code can reach Results through SignIn.SI.
    /// </summary>
    public static SignIn SI;

    public delegate void DOnLoginResult();

    /// <summary>
    /// Optional callbacks that Results fires after a failed or successful attempt; each is checked
    /// for null first.
    /// </summary>
    public DOnLoginResult dOnSuccess;
    public DOnLoginResult dOnFail;

    /// <summary>
    /// The keyboard last opened by Username or Password; it stays assigned after it closes, and
    /// Update keeps polling it.
    /// </summary>
    private TouchScreenKeyboard keyboard;

    public Button3D UsernameButton;
    public Button3D PasswordButton;
    public Button3D LogInButton;
    public Button3D LogInAnotherAccountButton;
    public Button3D LogInButton_Quest;
    public Button3D CloseButton;
    public Button3D YesButton;
    public Button3D NoButton;
    public Button3D ForgotUsernameButton;
    public Button3D ForgotPasswordButton;
    public Button3D SignUpButton;
    public Button3D RetryButton;
    public Button3D SuccessButton;

    public GameObject goSignInWindow;
    public GameObject goYesNoMenu;
    public GameObject goGroupScan;
    public GameObject goErrorMenu;
    public GameObject goSuccessMenu;
    public GameObject goBlackground;
    public GameObject goLoadingSpheres;
    public GameObject goUserNameDefault;
    public GameObject goPasswordDefault;

    public Texture txWhite;

    public TextMesh tmLogIn;
    public TextMesh tmUsername;
    public TextMesh tmPassword;

    public Renderer reError1;
    public Renderer reError2;
    public Renderer reError3;

    public string sUsername;
    public string sPassword;
    public bool bTestUser1;
    public bool bTestUser2;

    /// <summary>
    /// Which field the open keyboard edits; Username and Password each set exactly one of them.
    /// </summary>
    bool bUsername;
    bool bPassword;
    /// <summary>
    /// False only from the moment a keyboard opens until the next ReadyCheck; Update uses it to run
    /// one closing check per keyboard.
    /// </summary>
    bool bReadyCheck;

    public bool bDebug_quamevikConnected = false;

    void Awake()
    {
        SI = this;

        // Each button calls its handler on release; LogInAnotherAccountButton gets no handler
        // here.
        UsernameButton.dButtonUp += Username;
        PasswordButton.dButtonUp += Password;
        LogInButton.dButtonUp += LogIn;
        LogInButton_Quest.dButtonUp += LogInQuest;
        CloseButton.dButtonUp += Close;
        YesButton.dButtonUp += Yes;
        NoButton.dButtonUp += No;
        ForgotPasswordButton.dButtonUp += ForgotPassword;
        ForgotUsernameButton.dButtonUp += ForgotUserName;
        SignUpButton.dButtonUp += SignUp;
        RetryButton.dButtonUp += Retry;
        SuccessButton.dButtonUp += Success;

        if (Debug.isDebugBuild)
        {

            if (bTestUser1)
            {
            }
            if (bTestUser2)
            {
            }
        }

        // Makes the fields, placeholders and log-in button match whatever sUsername and sPassword
        // hold from the inspector.
        TextDisplay();
        ReadyCheck();
    }

    /// <summary>
    /// Last step of both Success and Close: hides the dark backdrop and brings back the group scan
    /// object that LogInQuest hid.
    /// </summary>
    void CloseSignIn()
    {
        goBlackground.SetActive(false);
        goGroupScan.SetActive(true);
    }

    void Retry()
    {
        print("Retry()");
        goErrorMenu.SetActive(false);
        goSignInWindow.SetActive(true);
    }

    void Success()
    {
        print("Success()");
        goSuccessMenu.SetActive(false);
        CloseSignIn();
    }

    void ForgotUserName()
    {
        print("ForgotUserName()");
        Application.OpenURL("https://account.example/reg/forgotUserName!input.action?theme=portal");
    }

    void ForgotPassword()
    {
        print("ForgotPassword()");
        Application.OpenURL("https://account.example/reg/forgotPassword!input.action?theme=portal");
    }

    void SignUp()
    {
        print("SignUp()");
        Application.OpenURL("https://account.example/reg/registration.action?theme=portal");
    }

    void Yes()
    {
        print("Yes()");
        goYesNoMenu.SetActive(false);
        goLoadingSpheres.SetActive(true);
        if (Debug.isDebugBuild)
        {
        }
        else
        {
            // Only non-debug builds send the credentials; the outcome comes back through Results,
            // which turns the spheres off again.
            PostToServer.PTS.Post(sUsername, sPassword);
        }
    }

    void No()
    {
        print("No()");

        goYesNoMenu.SetActive(false);
        // Declining returns to the window with the typed values kept, so the user can edit them.
        goSignInWindow.SetActive(true);
    }

    void Close()
    {
        goSignInWindow.SetActive(false);
        CloseSignIn();
    }

    void Username()
    {
        print("Username()");
        bPassword = false;
        bUsername = true;
        // The keyboard opens prefilled with the current name, so editing continues from it rather
        // than starting blank.
        keyboard = TouchScreenKeyboard.Open(sUsername);
        bReadyCheck = false;
        TextDisplay();
    }

    void Password()
    {
        print("Password()");
        bPassword = true;
        bUsername = false;
        // The flags turn autocorrection and multiline off and secure entry on, so the keyboard
        // hides the typed characters.
        keyboard = TouchScreenKeyboard.Open(sPassword, TouchScreenKeyboardType.Default, false, false, true);
        bReadyCheck = false;
        TextDisplay();
    }

    void ReadyCheck()
    {
        print("ReadyCheck()");
        bReadyCheck = true;
        // The two tests are exact complements, so exactly one toggle happens: e.g. name "ann" with
        // an empty password turns the button off.
        if (sUsername != string.Empty && sPassword != string.Empty)
        {
            LoginButtonToggle(true);
        }
        if (sUsername == string.Empty || sPassword == string.Empty)
        {
            LoginButtonToggle(false);
        }
        TextDisplay();
    }

    void LoginButtonToggle(bool onoff)
    {
        // bInput decides whether the button reacts; when off, the label is hidden and the face
        // becomes plain white, and when on it goes back to the button's own txNormal.
        LogInButton.bInput = onoff;
        tmLogIn.renderer.enabled = onoff;
        switch (onoff)
        {
            case false:
                LogInButton.renderer.material.mainTexture = txWhite;
                break;
            case true:
                LogInButton.renderer.material.mainTexture = LogInButton.txNormal;
                break;
        }
    }

    /// <summary>
    /// Shows each typed field or, when it is empty, its placeholder object; the password shows one
    /// asterisk per character, e.g. "abc" becomes "***".
    /// </summary>
    void TextDisplay()
    {
        if (sUsername != string.Empty)
        {
            tmUsername.gameObject.SetActive(true);
            tmUsername.text = string.Empty + sUsername;
            goUserNameDefault.SetActive(false);
        }
        if (sUsername == string.Empty)
        {
            tmUsername.gameObject.SetActive(false);
            goUserNameDefault.SetActive(true);
        }
        if (sPassword != string.Empty)
        {
            tmPassword.gameObject.SetActive(true);
            tmPassword.text = string.Empty;
            for (int i = 0; i < sPassword.Length; i++)
            {
                tmPassword.text += "*";
            }
            goPasswordDefault.SetActive(false);
        }
        if (sPassword == string.Empty)
        {
            tmPassword.gameObject.SetActive(false);
            goPasswordDefault.SetActive(true);
        }
    }

    void LogInQuest()
    {
        if (!Debug.isDebugBuild)
        {
            // Opens the sign-in window only when not connected. Debug builds check
            // bDebug_quamevikConnected instead.
            if (!JSON.J.quamevikConnected)
            {
                // Shows the window and backdrop and hides the group scan; CloseSignIn later undoes
                // the last two.
                goSignInWindow.SetActive(true);
                goGroupScan.SetActive(false);
                goBlackground.SetActive(true);
            }
            else if (JSON.J.quamevikConnected)
            {
                print("Connected / Logged in to QUAMEVIK");
            }
        }
        else if (Debug.isDebugBuild)
        {
            if (!bDebug_quamevikConnected)
            {
                goSignInWindow.SetActive(true);
                goGroupScan.SetActive(false);
                goBlackground.SetActive(true);
            }
            else if (bDebug_quamevikConnected)
            {
                print("Connected / Logged in to QUAMEVIK");
            }
        }
    }

    void LogIn()
    {
        print("LogIn()");
        // Nothing is sent yet: No reopens the window, and only Yes posts.
        goYesNoMenu.SetActive(true);
        goSignInWindow.SetActive(false);
    }

    /// <summary>
    /// iError picks which of three error renderers shows. Any other value leaves them as they were.
    /// </summary>
    public void Results(bool success, int iError)
    {
        print("Results()");

        switch (success)
        {
            case false:
                print("False");

                if (dOnFail != null)
                {
                    dOnFail();
                }

                // The error menu stays up until Retry hides it and reopens the window.
                goErrorMenu.SetActive(true);

                switch (iError)
                {
                    case 1:
                        reError1.enabled = true;
                        reError2.enabled = false;
                        reError3.enabled = false;
                        break;
                    case 2:
                        reError2.enabled = true;
                        reError1.enabled = false;
                        reError3.enabled = false;
                        break;
                    case 3:
                        reError3.enabled = true;
                        reError1.enabled = false;
                        reError2.enabled = false;
                        break;
                }

                break; // End false
            case true:
                print("True");

                // The credentials are stored globally only on success, as they were when the
                // result arrived.
                GLOBAL.CASUserName = sUsername;
                GLOBAL.CASPassword = sPassword;

                goSuccessMenu.SetActive(true);

                if (dOnSuccess != null)
                {
                    dOnSuccess();
                }
                reError1.enabled = false;
                reError2.enabled = false;
                reError3.enabled = false;
                break; // End True
        }
        print("turn off spheres");
        // Both outcomes hide the loading spheres that Yes turned on.
        goLoadingSpheres.SetActive(false);
    }

    void Update()
    {
        // Open Keyboards Update
        if (keyboard != null)
        {
            // While the keyboard is open, each frame copies its text into the field being edited,
            // masks it if it is the password, and reruns ReadyCheck, so the log-in button follows
            // the text as it is typed.
            if (keyboard.active)
            {
                if (bUsername)
                {
                    sUsername = keyboard.text;
                    tmUsername.text = sUsername;
                }
                if (bPassword)
                {
                    sPassword = keyboard.text;
                    tmPassword.text = string.Empty;
                    for (int i = 0; i < sPassword.Length; i++)
                    {
                        tmPassword.text += "*";
                    }
                }
                ReadyCheck();
            }

            // This runs only if the keyboard closed before any frame saw it active, because
            // ReadyCheck above would have set bReadyCheck; it clears the edit flags and checks
            // once.
            if (!keyboard.active && !bReadyCheck)
            {
                bUsername = false;
                bPassword = false;
                ReadyCheck();
            }
        }
    }

}
