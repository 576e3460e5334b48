/*
 * Drives the startup screen and steps it through connecting, the version check, setup config and
 * login, with each stage triggered by a server callback. Start shows the built-in version 212 and
 * waits for the screen-move effect if one exists, then shows the loading panel and runs
 * connectServer, which loads the saved session id and key and opens or reuses the TCP connection.
 * receiveClientVersion either opens the update popup or sends the setup-config request; DataConfig
 * stores the signed-in user's ids and starts the bundle version check. authenFail,
 * setServerMaintain and setLoadingDisconnection switch to failure panels. Every panel setter calls
 * setDisableObj first, so only one state shows at a time, and the LockScene object is shown while
 * a request is pending and hidden when a reply arrives.
 */
using UnityEngine;
using System;
using System.Collections;
using TCP;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.IO;
using PathologicalGames;
using LitJson;
using System.Text;

/// <summary>
/// script trong scene connect gồm download resource
/// </summary>
public class MSplash : MonoBehaviour {


    /// <summary>
    /// PlayerPrefs key for the stored setup-config version that RequestSetupConfig sends to the
    /// server.
    /// </summary>
    public const string VERSIONCONFIG = "VersionConfig";
    public tk2dTextMesh textTel;
    public GameObject btContact;
    public Renderer avatar;
    public tk2dTextMesh txtVersion;
    public tk2dSprite spriteNotify;
    /// <summary>
    /// Holds the single live instance; Awake destroys the previous instance's GameObject, so
    /// reloading the scene replaces it rather than keeping two.
    /// </summary>
    public static MSplash instance;
    private MoveScreenEffect effect;



    public GameObject iconLoading;
    public tk2dSprite girlSplash;

    public GameObject ObjLoading;
    public GameObject ObjLoadingfail;

    public GameObject ObjPopupUpdateVersion;

    public GameObject ObjServerMaintain;

    public GameObject ObjLoadingDisconnection;

    public tk2dTextMesh txtLoading;

    public tk2dTextMesh txtLoadingFail2;

    public GameObject buttonTryAgainLoadingFail;

    public tk2dTextMesh txtUpdateVersion;

    public tk2dUIItem buttonCancelUpdateVersion;
    public tk2dTextMesh txtCancelUpdateVersion;

    public GameObject buttonMaintainTryAgain;
    public tk2dTextMesh txtInfoMaintain;

    public tk2dSprite donghoMaintain;

    /// <summary>
    /// Scratch field that every GetWidthString call overwrites with the font of the text mesh being
    /// measured.
    /// </summary>
    tk2dFontData fontData;

    public GameObject exitGamePopup;

    // Gray material

    public tk2dSprite graySprite1;
    public tk2dSprite graySprite2;
    public tk2dSprite bgSprite1;
    public tk2dSprite grayButton1;
    public tk2dSprite grayButton2;
    public Renderer logo1;
    public Renderer logo2;

    public Material grayMaterial;
    /// <summary>
    /// Original logo materials, captured at the end of connectServer so SetColorNormal can put them
    /// back after SetColorGray swapped in grayMaterial; connectServer must have run before
    /// SetColorNormal, or these are still unset.
    /// </summary>
    private Material logo1Material;
    private Material logo2Material;

    public static MSplash Instance {
        get {
            return instance;
        }
    }

    /// <summary>
    /// Set by the auto-login setters and read by setLoadingFail for its message, so a failure that
    /// arrives before any auto-login shows an empty name.
    /// </summary>
    private string nameLogin = string.Empty;

    void Awake () {
        //localization
        LanguageManager.LoadLanguageFile (Config.language);
        //destroy duplicate
        if (instance != null) {
            GameObject.Destroy (instance.gameObject);
        }
        instance = this;
    
    }
    
    // Use this for initialization
    void Start () {
        // Quick config is loaded before any Config value is read further down.
        loadConfig ();
        // The lock stays hidden during the intro; connectServer shows it again once the connection
        // attempt starts.
        LockScene.Instance.gameObject.SetActive (false);
        //Config Version Current
        if (212 < Config.serverVersion) {
            txtVersion.text = LanguageManager.GetText ("018") + Config.convertVersionString (212);
        } else {
            spriteNotify.gameObject.SetActive (false);
            txtVersion.text = LanguageManager.GetText ("019") + Config.convertVersionString (212);
        }
        setDisableObj ();
        // If the current screen object carries a MoveScreenEffect, loading and connecting wait
        // until its EndMove flag is set; otherwise they start at once.
        effect = LockScene.currentScreenObject.GetComponent<MoveScreenEffect> ();

        if (effect != null) {
            StartCoroutine ("WaitMoveScreenEffectEnd");
            effect.MoveStart ();
        } else {
            setLoading ();
            StartCoroutine ("connectServer");
        }
        
    }

    /// <summary>
    /// Runs one connection attempt, using the session id and session key kept on disk from the last
    /// login, and reuses any existing ClientConnection instead of opening a second one.
    /// </summary>
    IEnumerator connectServer () {
        // Defers the work by one frame, so it runs after the caller's setLoading.
        yield return null;
        LockScene.Instance.gameObject.SetActive (true);
        
        //get sessionId
        string path = ConfigSQL.path + "/lastHeroSessionId.bytes";
        Config.sessionId = 0;
        if (ConfigPlatform.Exists (path)) {
            // DataConfig writes this file as the text of Config.sessionId; int.Parse throws if the
            // content is not a whole number. With no file the id stays 0.
            Config.sessionId = int.Parse (ConfigPlatform.ReadAllText (path));
        }


        path = ConfigSQL.path + "/doBietLaGi.bytes";
        // A new six-byte array is made each attempt; it is filled only when the key file exists.
        Config.sessionKey = new byte [6];
        if (ConfigPlatform.Exists (path)) {
            byte[] bts = ConfigPlatform.ReadAllBytes (path);
            // Ghi file loại bỏ permission xóa file
            string directoryPath = ConfigSQL.path + "/doBietLaGi.bytes";
            ConfigPlatform.WriteAllBytes (directoryPath, bts);
            // File bytes go into the key in a fixed reordered mapping (0→0, 1→3, 2→4, 3→1, 4→5,
            // 5→2) instead of straight across, and the file must hold at least six bytes.
            Config.sessionKey [0] = bts [0];
            Config.sessionKey [3] = bts [1];
            Config.sessionKey [4] = bts [2];
            Config.sessionKey [1] = bts [3];
            Config.sessionKey [5] = bts [4];
            Config.sessionKey [2] = bts [5];
        }

       
        // On the first attempt a connection is created; on later attempts the existing instance
        // gets the current ip and port and reconnects. int.Parse throws if LoginScreen.port is not
        // numeric.
        if (TCP.ClientConnection.instance == null) {//cong ket noi phai chay tren Unity
            TCP.ClientConnection.getConnection (LoginScreen.ip, int.Parse (LoginScreen.port));
            Debug.Log ("ip = " + LoginScreen.ip + "   port = " + LoginScreen.port);
        } else {
            TCP.ClientConnection.instance.domain = LoginScreen.ip;
            TCP.ClientConnection.instance.port = int.Parse (LoginScreen.port);
            TCP.ClientConnection.reConnectSV ();
        }
        logo1Material = logo1.material;
        logo2Material = logo2.material;
    }

    /// <summary>
    /// Polls EndMove once per frame, then starts the same loading and connect steps that Start uses
    /// when there is no effect.
    /// </summary>
    IEnumerator WaitMoveScreenEffectEnd () {
        while (!effect.EndMove) {
            yield return null;
        }
        setLoading ();
        StartCoroutine ("connectServer");
    }

    void Update () {
    
    }

    /// <summary>
    /// Server reply to the version check. If the server reports 215, that value is stored in
    /// Config.serverVersion, the label switches to key "018" and the update popup opens with the
    /// server's link and message; if it reports 212 or less, the flow goes on to the setup-config
    /// request. The lock is hidden first, and RequestSetupConfig shows it again.
    /// </summary>
    public void receiveClientVersion (int updateStatus, int verCurrServer, string link, string infoChange, string messageVer) {
        LockScene.Instance.gameObject.SetActive (false);
        if (212 < verCurrServer) {
            //cập nhật phiên bản mới
            Config.serverVersion = verCurrServer;
            txtVersion.text = LanguageManager.GetText ("018") + Config.convertVersionString (212);
            spriteNotify.gameObject.SetActive (true);
            
            setPopupUpdateVersion (updateStatus, verCurrServer, infoChange, link, messageVer);
        } else {
            Debug.Log ("receiveClientVersion:" + System.DateTime.Now.Second + "'" + DateTime.Now.Millisecond);
            RequestSetupConfig ();
        }
    }

    /// <summary>
    /// Sends the stored config version, or -1 when none is stored or setupconfig.bytes is missing,
    /// so a deleted cache file is reported the same way as never having had one.
    /// </summary>
    public void RequestSetupConfig () {
        LockScene.Instance.gameObject.SetActive (true);
        int versionConfigSV = PlayerPrefs.GetInt (VERSIONCONFIG, -1);
        string path = ConfigSQL.path + "/setupconfig.bytes";
        if (!ConfigPlatform.Exists (path)) {
            versionConfigSV = -1;
        }
        // string.Empty + 1 builds the string "1"; 212 is the same built-in version shown on
        // screen.
        ClientRequest.sendSetupConfig (string.Empty + 1, 212, versionConfigSV);
    }

    //region CHUYEN GIAO DIEN LOGIN
    public void StartLogin () {
        // Guests go straight to the main login scene; other accounts start App360Plugin
        // authentication.
        if (Config.isGuest) {
            LockScene.Instance.LoadLevel ("MMainLoginScreen");
        } else {
            App360Plugin.Instance.authenticate ();
        }
    }

    /// <summary>
    /// The three auto-login setters differ only in the PlayerPrefs key for the display name; each
    /// shows the name on the loading panel and loads the avatar from the saved URL.
    /// </summary>
    public void setAutoLoginFacebook () {
        //		auto login
        nameLogin = PlayerPrefs.GetString ("FACEBOOK_NAME");
        setLoadingLogin (nameLogin);
        avatar.gameObject.SetActive (true);
        StartCoroutine (Config.LoadAvatarURL (avatar, PlayerPrefs.GetString ("SAVE_AVATAR_URL"),true));
    }
    public void onAutoLoginFailure () {
        setLoadingFail ();
    }
    public void setAutoLoginGG () {
        nameLogin = PlayerPrefs.GetString ("GG_PLAY_SERVICE_PLAYER_NAME");
        setLoadingLogin (nameLogin);
        avatar.gameObject.SetActive (true);
        StartCoroutine (Config.LoadAvatarURL (avatar, PlayerPrefs.GetString ("SAVE_AVATAR_URL"), true));
    }

    public void setAutoLoginMega () {
        nameLogin = PlayerPrefs.GetString ("SOLMENEX_USER_NAME");
        setLoadingLogin (nameLogin);
        avatar.gameObject.SetActive (true);
        StartCoroutine (Config.LoadAvatarURL (avatar, PlayerPrefs.GetString ("SAVE_AVATAR_URL"), true));
    }

    public void GotoMainLogin () {
        LockScene.Instance.LoadLevel ("MMainLoginScreen");
    }

    public void loadConfig () {
        Config.loadQuickConfig ();
    }

    /// <summary>
    /// Shows loading and the lock, then reconnects the same way tryAgainConnect does.
    /// </summary>
    public void touchThuLaiMayChuBaoChi () {
        setLoading ();
        LockScene.Instance.gameObject.SetActive (true);
        WaitToReconnect ();
    }

    /// <summary>
    /// On the MSplash screen itself it does a full config reset and reloads the scene, which runs
    /// Start and connectServer again; on any other screen it does the lighter ResetConfigMini and
    /// reconnects the socket without leaving the scene.
    /// </summary>
    private void WaitToReconnect () {
        if (LockScene.currentScreen.Equals ("MSplash")) {
            Config.ResetConfig ();
            LockScene.Instance.LoadLevel ("MSplash");
        } else {
            Config.ResetConfigMini ();
            TCP.ClientConnection.reConnectSV ();
            LockScene.Instance.gameObject.SetActive (true);
        }
    }

    public void setRetry () {
        StartCoroutine (setReconnect ());
    }

    /// <summary>
    /// Hides the avatar and shows the retry text "026" filled with LockScene.reconnectCount, then
    /// waits until a fresh connectServer run finishes.
    /// </summary>
    IEnumerator setReconnect () {
        avatar.gameObject.SetActive (false);
        txtLoading.text = string.Format (LanguageManager.GetText ("026"), LockScene.reconnectCount);
        txtLoading.Commit ();
        Vector3 pos = iconLoading.transform.localPosition;
        try {
            // Places the icon left of the centred text: with the text at x 0 and 200 units wide, x
            // = 0 − 100 − 5 − 32 = −137. If measuring throws, the icon keeps its old position.
            iconLoading.transform.localPosition = new Vector3 (txtLoading.transform.position.x - GetWidthString (txtLoading.text, txtLoading) / 2 - 5 - 32, pos.y, pos.z);
        } catch (Exception er) {
            Debug.LogError (er.StackTrace);
        }

        yield return StartCoroutine ("connectServer");
    }

    /// <summary>
    /// Runs on the main thread through ThreadControl, because it touches Unity objects, files and
    /// PlayerPrefs and can be called from a connection thread.
    /// </summary>
    public void DataConfig (string userID) {
        ThreadControl.QueueOnMainThread (() => {
            LockScene.Instance.gameObject.SetActive (false);

            //Check trường hợp login nhiều account
            string path = ConfigSQL.path;
            bool isExists = ConfigPlatform.DirectoryExists (path); 
            if (!isExists) {
                ConfigPlatform.CreateDirectory (path); 
            }
            path = ConfigSQL.path + "/lastHeroId.bytes";
            string lastHeroId = string.Empty;
            if (ConfigPlatform.Exists (path)) {
                lastHeroId = ConfigPlatform.ReadAllText (path);
            }
            // A different user from the last one stored (for example saved "15", incoming "27")
            // resets the five per-game PlayerPrefs values to 0; the same user keeps them.
            if (lastHeroId.Equals (userID)) {
            } else {
                /*Reset configBar về mặc định*/
                PlayerPrefs.SetInt ("tlmn", 0);
                PlayerPrefs.SetInt ("tldl", 0);
                PlayerPrefs.SetInt ("tlmb", 0);
                PlayerPrefs.SetInt ("xam", 0);
                PlayerPrefs.SetInt ("binh", 0);
            }
            path = ConfigSQL.path + "/lastHeroId.bytes";
            // Writes Config.user.id rather than the userID argument, and that text is what the
            // next login compares against.
            ConfigPlatform.WriteAllText (path, Config.user.id + string.Empty);
            //save SessionID lastHeroSessionId
            path = ConfigSQL.path + "/lastHeroSessionId.bytes";
            ConfigPlatform.WriteAllText (path, Config.sessionId + string.Empty);



            LockScene.Instance.gameObject.SetActive (true);
            // The bundle version check starts only after the ids and session id have been saved.
            LoadAssetFromAssetBundle.Instance.checkVersionBundle ();
        });
    }

    /// <summary>
    /// Falls back to guest mode: it marks the account as guest, clears the stored user id and
    /// account type, saves PlayerPrefs at once, then shows the failure panel.
    /// </summary>
    public void authenFail (string msg) {
        ThreadControl.QueueOnMainThread (() => {
            LockScene.Instance.gameObject.SetActive (false);
            Debug.LogError ("autologin authen fail, msg = " + msg);
            Toat.Instance.ShowToat2 (msg);
            Config.isGuest = true;
            PlayerPrefs.SetString ("IS_GUEST", "true");
            PlayerPrefs.SetInt ("SOLMENEX_USER_ID", 0);
            PlayerPrefs.SetInt ("OLD_ACCOUNT_TYPE", 0);
            PlayerPrefs.Save ();
            onAutoLoginFailure ();
        });
    }

    #region set UI

    /// <summary>
    /// Resets the screen by hiding every status panel and the avatar; exitGamePopup is not touched
    /// here.
    /// </summary>
    public void setDisableObj () {
        iconLoading.gameObject.SetActive (false);

        ObjLoading.gameObject.SetActive (false);
        ObjLoadingfail.gameObject.SetActive (false);

        ObjPopupUpdateVersion.gameObject.SetActive (false);

        ObjServerMaintain.gameObject.SetActive (false);

        ObjLoadingDisconnection.gameObject.SetActive (false);
        avatar.gameObject.SetActive (false);
    }

    public void setLoading () {
        setDisableObj ();
        iconLoading.gameObject.SetActive (true);
        
        ObjLoading.gameObject.SetActive (true);
        txtLoading.text = LanguageManager.GetText ("label22");
        txtLoading.Commit ();
        Vector3 posIconTemp = iconLoading.transform.localPosition;
        try {
            iconLoading.transform.localPosition = new Vector3 (txtLoading.transform.position.x - GetWidthString (txtLoading.text, txtLoading) / 2 - 5 - 32, posIconTemp.y, posIconTemp.z);
        } catch (Exception e) {
            Debug.LogError (e.StackTrace);
        }
    }

    /// <summary>
    /// Puts the avatar left of the centred text: with the text at x 0 and 300 units wide, x = −150
    /// − 60 = −210. It does not show the avatar; the callers do that afterwards.
    /// </summary>
    public void setLoadingLogin (string name) {
        setDisableObj ();
        ObjLoading.gameObject.SetActive (true);
        txtLoading.text = LanguageManager.GetText ("034") + name;
        Vector3 pos1 = avatar.transform.localPosition;
        try {
            avatar.transform.localPosition = new Vector3 (txtLoading.transform.position.x - GetWidthString (txtLoading.text, txtLoading) / 2 - 60, pos1.y, pos1.z);
        } catch (Exception e) {
            Debug.LogError (e.StackTrace);
        }
    }

    /// <summary>
    /// GetWidthString counts every character, markup included, so the width of one colour tag is
    /// subtracted: with the full text at 400 and the tag at 60, width is 340, the retry button goes
    /// to x 90 and the avatar to x −230.
    /// </summary>
    public void setLoadingFail () {
        setDisableObj ();

        txtLoadingFail2.text = string.Format (LanguageManager.GetText ("035"), nameLogin);
        txtLoadingFail2.Commit ();
        avatar.gameObject.SetActive (true);
        Vector3 pos1 = buttonTryAgainLoadingFail.gameObject.transform.position;
        float width = GetWidthString (txtLoadingFail2.text, txtLoadingFail2) - GetWidthString ("^CFFFFFF00", txtLoadingFail2);
        Debug.Log ("AAAAAAAA: " + width);
        buttonTryAgainLoadingFail.gameObject.transform.position = new Vector3 (width / 2 - 80, pos1.y, pos1.z);
        avatar.gameObject.transform.position = new Vector3 (-width / 2 - 60, avatar.gameObject.transform.position.y, avatar.gameObject.transform.position.z);
        ObjLoadingfail.gameObject.SetActive (true);
    }

    /// <summary>
    /// With updatestatus 1 the cancel button quits the app, so updating is the only way on; any
    /// other value makes it skip the update and continue to setup config. The link is stored for
    /// updateVersion.
    /// </summary>
    public void setPopupUpdateVersion (int updatestatus, int currVersion, string changeLog, string _linkUrl, string _messageVer) {
        setDisableObj ();
        Config.linkUpdateUrl = _linkUrl;
        ObjPopupUpdateVersion.gameObject.SetActive (true);
        txtUpdateVersion.text = _messageVer;
        if (updatestatus == 1) {
            buttonCancelUpdateVersion.sendMessageTarget = this.gameObject;
            buttonCancelUpdateVersion.SendMessageOnClickMethodName = "exitUpdateVersion";
            txtCancelUpdateVersion.text = LanguageManager.GetText ("button23");
        } else {
            buttonCancelUpdateVersion.sendMessageTarget = this.gameObject;
            buttonCancelUpdateVersion.SendMessageOnClickMethodName = "skipUpdateVersion";
            txtCancelUpdateVersion.text = LanguageManager.GetText ("button11");
        }
    }

    /// <summary>
    /// Opens the link only when a server version newer than 212 has been recorded.
    /// </summary>
    public void updateVersion () {
        if (212 < Config.serverVersion) {
            Application.OpenURL(Config.linkUpdateUrl);
        }
    }

    /// <summary>
    /// Skipping the update resumes the normal flow at the setup-config request.
    /// </summary>
    public void skipUpdateVersion () {
        setDisableObj ();
        setLoading ();
        RequestSetupConfig ();
    }

    public void exitUpdateVersion () {
        Application.Quit ();
    }

    public void backUpdateVersion () {
        showExitGame ();
    }

    /// <summary>
    /// Builds the maintenance message with tk2d colour markup and lays out the try-again button and
    /// the clock sprite from the width of the message's last wrapped line.
    /// </summary>
    public void setServerMaintain (string log) {
        LockScene.Instance.gameObject.SetActive (false);
        setDisableObj ();
        ObjServerMaintain.gameObject.SetActive (true);
        string s = log;
        // Line breaks from the server are stripped, so any wrapping comes from the text mesh and
        // FormattedText.
        s = s.Replace ("\r", string.Empty);
        s = s.Replace ("\n", string.Empty);
        Debug.Log ("AAAAAAAAAA" + log);
        if (s.LastIndexOf ("@") != -1) {
            donghoMaintain.gameObject.SetActive (true);
            // The clock text runs from the last '@' to the end, '@' included.
            string donghoString = s.Substring (s.LastIndexOf ("@"), s.Length - s.LastIndexOf ("@"));
            Debug.Log("donghoString:"+donghoString);
            s = s.Replace ("@", "       ^Cff9101ff");
            txtInfoMaintain.text = string.Empty + s + ".^Cffffff00 " + LanguageManager.GetText ("button02");
            txtInfoMaintain.Commit ();
            string[] a = txtInfoMaintain.FormattedText.Split ('\n');
            string b = a [a.Length - 1];
            float width = GetWidthString (b, txtInfoMaintain);
            Debug.Log ("1111111:" + +txtInfoMaintain.transform.position.x + "    " + (width / 2 - 180));
            // The button is placed at half the last line's width minus 190, and moved down 18
            // units per wrapped line: 3 lines give y = −252.8 − 54 = −306.8.
            buttonMaintainTryAgain.transform.localPosition = new Vector3 (width / 2 - 190, -252.8f - 36f * a.Length / 2, buttonMaintainTryAgain.transform.position.z);
            // The clock sprite goes to the left of the button by the clock text's width plus 20,
            // and 22.3 units above it.
            donghoMaintain.transform.position = new Vector3 (buttonMaintainTryAgain.transform.position.x - GetWidthString (donghoString, txtInfoMaintain) - 20f, buttonMaintainTryAgain.transform.position.y + 22.3f, buttonMaintainTryAgain.transform.position.z);
        } else {
            donghoMaintain.gameObject.SetActive (false);
            txtInfoMaintain.text = string.Empty + s + ".^Cffffff00 " + LanguageManager.GetText ("button02");
            txtInfoMaintain.Commit ();
            string[] a = txtInfoMaintain.FormattedText.Split ('\n');
            string b = a [a.Length - 1];
            float width = GetWidthString (b, txtInfoMaintain);
            Debug.Log ("222222:" + +txtInfoMaintain.transform.position.x + "    " + (width / 2 - 140));
            buttonMaintainTryAgain.transform.localPosition = new Vector3 (width / 2 - 120, -252.8f - 36f * a.Length / 2, buttonMaintainTryAgain.transform.position.z);

        }
    }

    /// <summary>
    /// Sums the glyph advance plus letter spacing for each character, then multiplies by scale.y:
    /// three glyphs with advance 20, spacing 2 and scale 0.5 give 66 × 0.5 = 33. Characters the
    /// font lacks are measured as glyph 0, and a dictionary font without a glyph 0 throws, which
    /// the callers catch.
    /// </summary>
    public float GetWidthString (string text, tk2dTextMesh txtContent) {
        fontData = txtContent.font;
        float scaleAdd = 0;
        for (int i = 0; i < text.Length; ++i) {
            char idx = text [i];
            tk2dFontChar idc;
            if (fontData.useDictionary) {
                if (!fontData.charDict.ContainsKey (idx)) {
                    idx = (char)0;
                }
                idc = (tk2dFontChar)fontData.charDict [(int)idx];
            } else {
                if (idx >= fontData.chars.Length) {
                    idx = (char)0;
                }
                idc = (tk2dFontChar)fontData.chars [idx];
            }

            scaleAdd += idc.advance + txtContent.Spacing;
        }
        return (float)scaleAdd * (float)txtContent.scale.y;
    }

    /// <summary>
    /// Shows the disconnection panel and greys out the screen behind it.
    /// </summary>
    public void setLoadingDisconnection () {
        setDisableObj ();
        ObjLoadingDisconnection.gameObject.SetActive (true);
        SetColorGray ();
    }

    /// <summary>
    /// Colours are restored before reconnecting, so the loading state shows in normal colours.
    /// </summary>
    public void tryAgainConnect () {
        SetColorNormal ();
        LockScene.Instance.gameObject.SetActive (true);
        setLoading ();
        WaitToReconnect ();
    }

    public void showExitGame () {
        exitGamePopup.gameObject.SetActive (true);
    }

    public void exitGameQuit () {
        Application.Quit ();
    }

    public void exitGameCancel () {
        exitGamePopup.gameObject.SetActive (false);
    }

    /// <summary>
    /// Stops the logo animators, swaps both logo materials for grayMaterial and sets a greyscale
    /// shader on the sprites. Renderer.material gives each renderer its own material instance, so
    /// these shader changes do not reach other users of the same atlas material.
    /// </summary>
    public void SetColorGray () {
        //logo
        graySprite1.transform.parent.GetComponent<Animator> ().enabled = false;
        graySprite2.GetComponent<Animator> ().enabled = false;
        logo1.material = grayMaterial;
        logo2.material = grayMaterial;
        graySprite1.GetComponent<Renderer> ().material.shader = Shader.Find ("Unlit/GreyScale");
        graySprite2.GetComponent<Renderer> ().material.shader = Shader.Find ("Unlit/GreyScale");
        bgSprite1.GetComponent<Renderer> ().material.shader = Shader.Find ("Unlit/GreyScale");
        grayButton1.GetComponent<Renderer> ().material.shader = Shader.Find ("Unlit/GreyScale");
        grayButton2.GetComponent<Renderer> ().material.shader = Shader.Find ("Unlit/GreyScale");
    }

    /// <summary>
    /// Undoes SetColorGray and always sets the sprites to tk2d/BlendVertexColor, whatever shader
    /// they had before.
    /// </summary>
    public void SetColorNormal () {
        graySprite1.transform.parent.GetComponent<Animator> ().enabled = true;
        graySprite2.GetComponent<Animator> ().enabled = true;
        logo1.material = logo1Material;
        logo2.material = logo2Material;
        graySprite1.GetComponent<Renderer> ().material.shader = Shader.Find ("tk2d/BlendVertexColor");
        graySprite2.GetComponent<Renderer> ().material.shader = Shader.Find ("tk2d/BlendVertexColor");
        bgSprite1.GetComponent<Renderer> ().material.shader = Shader.Find ("tk2d/BlendVertexColor");
        grayButton1.GetComponent<Renderer> ().material.shader = Shader.Find ("tk2d/BlendVertexColor");
        grayButton2.GetComponent<Renderer> ().material.shader = Shader.Find ("tk2d/BlendVertexColor");
    }

    public void CallContact () {
        EnergyCount.Instance.setCallContact ();
    }

    #endregion
}
