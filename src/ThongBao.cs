/*
 * Drives one persistent modal popup that most Show methods reconfigure for a new message. A Show
 * method writes the text into label behind a fixed color prefix. It then gives each button it uses
 * a caption, a target object and a method name to send on click, and hides the buttons it doesn't
 * use. Most Show methods queue their work through ThreadControl.QueueOnMainThread so they can be
 * called off the main thread, while a few change the widgets directly. Clicks come back as
 * messages to private handlers here, which usually call Ok to hide the popup and then open a shop
 * tab, load a table screen, reconnect, log out or quit. Showing the popup usually also hides the
 * LockScene object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using Mp.Pvp;
using tofu.common;
using tofu.god.model;
using TCP;
using UnityEngine;

/// <summary>
/// One scene object whose widgets are reused by every popup variant, so the visible state is
/// whatever the last Show call left behind.
/// </summary>
public class ThongBao : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. A later copy of this component replaces it and destroys the earlier one's game
    /// object.
    /// </summary>
    private static ThongBao instance;
    /// <summary>
    /// Holds the message text. autoHide also compares it to tell whether a newer popup has replaced
    /// the one it is timing.
    /// </summary>
    public tk2dTextMesh label;
    /// <summary>
    /// labelButton1 to labelButton4 are the captions of button1 to button4. Each Show method writes
    /// only the captions of the buttons it turns on.
    /// </summary>
    public tk2dTextMesh labelButton1;
    public tk2dTextMesh labelButton2;
    public tk2dTextMesh labelButton3;
    public tk2dTextMesh labelButton4;

    /// <summary>
    /// The four clickable items. Their sendMessageTarget and method name are rewritten per Show
    /// call, and a hidden button keeps its old wiring until a later Show call overwrites it.
    /// </summary>
    public tk2dUIItem button1;
    public tk2dUIItem button2;
    public tk2dUIItem button3;
    public tk2dUIItem button4;

    /// <summary>
    /// Optional close item. Awake and Close disable it. The auto-close popup and the ShowInfo
    /// overload that sends both buttons to one target enable it.
    /// </summary>
    public tk2dUIItem close;
    /// <summary>
    /// Played by ShowCoinEffect and ShowCoinAndGemEffect; gemEffect is played by ShowGemEffect and
    /// ShowCoinAndGemEffect.
    /// </summary>
    public TestCoinEffect coinEffect;
    public TestCoinEffect gemEffect;

    /// <summary>
    /// Written by ShowInfoDownloadNewVersion and read later when its button sends
    /// GoToDownloadNewVersion, so the link outlives the Show call.
    /// </summary>
    public string linkNewVersionDownload = string.Empty;

    /// <summary>
    /// Newest instance wins. If one already exists, its whole game object is destroyed before this
    /// one registers and is kept across scene loads.
    /// </summary>
    private void Awake()
    {
        if (instance != null)
            Destroy(instance.gameObject);

        instance = this;
        DontDestroyOnLoad(gameObject);


        // The popup starts hidden and stays hidden until a Show method activates it.
        gameObject.SetActive(false);
        if (close != null)
            close.enabled = false;
    }

    /// <summary>
    /// Returns null before any Awake has run, so callers that use Instance.gameObject depend on the
    /// popup already existing in a loaded scene.
    /// </summary>
    public static ThongBao Instance
    {
        get { return instance; }
    }

    /// <summary>
    /// Single-button notice: button1 only hides the popup through Ok.
    /// </summary>
    public void ShowInfo(string text)
    {
        ThreadControl.QueueOnMainThread(() =>
        {
            // The same color prefix is put before the message in each Show method, so the caller
            // passes plain text.
            label.text = "^Cff9100ff" + text;

            labelButton1.text = LanguageManager.GetText("button06");
            button1.sendMessageTarget = gameObject;
            button1.SendMessageOnClickMethodName = "Ok";
            button1.gameObject.SetActive(true);

            // The unused buttons are hidden explicitly because an earlier popup may have left them
            // active with other wiring.
            button2.gameObject.SetActive(false);
            gameObject.SetActive(true);
            button3.gameObject.SetActive(false);
            button4.gameObject.SetActive(false);

            // Hides the LockScene object while the message is up. Ok does not show it again.
            LockScene.Instance.gameObject.SetActive(false);

        });
          
    }

    /// <summary>
    /// Two choices: button2 dismisses, and button3 runs GoToDoiGem, which opens shop tab 0.
    /// </summary>
    public void ShowInfoChipBonus(string text)
    {
        ThreadControl.QueueOnMainThread(() =>
        {
            label.text = "^Cff9100ff" + text;

            labelButton2.text = LanguageManager.GetText("button14");
            button2.sendMessageTarget = gameObject;
            button2.SendMessageOnClickMethodName = "Ok";
            button2.gameObject.SetActive(true);

            labelButton3.text = LanguageManager.GetText("button15");
            button3.sendMessageTarget = gameObject;
            button3.SendMessageOnClickMethodName = "GoToDoiGem";
            button3.gameObject.SetActive(true);

            button1.gameObject.SetActive(false);
            button4.gameObject.SetActive(false);
            gameObject.SetActive(true);

            LockScene.Instance.gameObject.SetActive(false);
        });
        
    }

    /// <summary>
    /// Runs on the calling thread, not through the main-thread queue. Before showing, it copies the
    /// current gem balance into the lastMega fields of ListGameScreen and ManageTableScreen.
    /// </summary>
    public void ShowAgent(string text)
    {

        ListGameScreen.lastMega = Config.balance.gem;
        ManageTableScreen.lastMega = Config.balance.gem;
        label.text = "^Cff9100ff" + text;

        // This caption is a fixed literal, while the button4 caption comes from LanguageManager.
        labelButton2.text = "Đồng ý";
        button2.sendMessageTarget = gameObject;
        button2.SendMessageOnClickMethodName = "GoToAgent";
        button2.gameObject.SetActive(true);

        labelButton4.text = LanguageManager.GetText("button11");
        button4.sendMessageTarget = gameObject;
        button4.SendMessageOnClickMethodName = "Ok";
        button4.gameObject.SetActive(true);

        button1.gameObject.SetActive(false);
        button3.gameObject.SetActive(false);
        gameObject.SetActive(true);

        LockScene.Instance.gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides the popup, makes sure a shop exists, then selects tab 3 and asks the shop to refresh
    /// to it. TheNewShop.Instance is read right after instantiation, so this depends on a new shop
    /// registering itself as Instance at that point.
    /// </summary>
    private void GoToAgent()
    {
        Ok();
        if (TheNewShop.Instance == null)
        {
            TheNewShop theNewShop = Instantiate(Resources.Load("theNewShop", typeof(TheNewShop))) as TheNewShop;
            // The new shop is parented under the object of the current screen.
            theNewShop.transform.parent = LockScene.currentScreenObject.transform;
        }        
        TheNewShop.Instance.listTab.SelectedIndex = 3;
        TheNewShop.Instance.ChangeTab();
    }

    /// <summary>
    /// Opens the shop on tab 1, the same tab as GoToDoiGold.
    /// </summary>
    private void GoToDoiChip()
    {
        Ok();
        if (TheNewShop.Instance == null)
        {
            TheNewShop theNewShop = Instantiate(Resources.Load("theNewShop", typeof(TheNewShop))) as TheNewShop;
            theNewShop.transform.parent = LockScene.currentScreenObject.transform;
        }
        TheNewShop.Instance.listTab.SelectedIndex = 1;
        TheNewShop.Instance.ChangeTab();
    }

    /// <summary>
    /// Opens shop tab 0. If a DapTrungScreen is open, it is then destroyed so that it doesn't
    /// remain open alongside the shop.
    /// </summary>
    private void GoToDoiGem()
    {
        Ok();
        if (TheNewShop.Instance == null)
        {
            TheNewShop theNewShop = Instantiate(Resources.Load("theNewShop", typeof(TheNewShop))) as TheNewShop;
            theNewShop.transform.parent = LockScene.currentScreenObject.transform;
        }
        TheNewShop.Instance.listTab.SelectedIndex = 0;
        TheNewShop.Instance.ChangeTab();

        if (DapTrungScreen.Instance != null)
        {            
            Destroy(DapTrungScreen.Instance.gameObject);
        }        
    }

    /// <summary>
    /// Same steps as GoToDoiChip, also selecting tab 1.
    /// </summary>
    private void GoToDoiGold()
    {
        Ok();        
        if (TheNewShop.Instance == null)
        {
            TheNewShop theNewShop = Instantiate(Resources.Load("theNewShop", typeof(TheNewShop))) as TheNewShop;
            theNewShop.transform.parent = LockScene.currentScreenObject.transform;
        }
        TheNewShop.Instance.listTab.SelectedIndex = 1;
        TheNewShop.Instance.ChangeTab();
    }

    /// <summary>
    /// button1 opens a fixed download address, not the stored linkNewVersionDownload.
    /// </summary>
    public void ShowInfoGoToDownload(string text)
    {
        ThreadControl.QueueOnMainThread(() =>
        {
            label.text = "^Cff9100ff" + text;

            labelButton1.text = LanguageManager.GetText("accept");
            button1.sendMessageTarget = gameObject;
            button1.SendMessageOnClickMethodName = "GoToDownload";
            button1.gameObject.SetActive(true);

            button2.gameObject.SetActive(false);
            gameObject.SetActive(true);
            button4.gameObject.SetActive(false);
            button3.gameObject.SetActive(false);

            LockScene.Instance.gameObject.SetActive(false);
        });
     
    }

    /// <summary>
    /// The link is stored inside the queued action, so it is set before the button that reads it
    /// can be clicked.
    /// </summary>
    public void ShowInfoDownloadNewVersion(string link)
    {
        ThreadControl.QueueOnMainThread(()=> {
            linkNewVersionDownload = link;
            label.text = "^Cff9100ff" + LanguageManager.GetText("thongbao01");

            labelButton2.text = LanguageManager.GetText("accept");
            button2.sendMessageTarget = gameObject;
            button2.SendMessageOnClickMethodName = "GoToDownloadNewVersion";
            button2.gameObject.SetActive(true);

            button1.gameObject.SetActive(false);
            gameObject.SetActive(true);
            button4.gameObject.SetActive(false);
            button3.gameObject.SetActive(false);

            LockScene.Instance.gameObject.SetActive(false);
        });
      
    }

    /// <summary>
    /// Opens the link saved by the most recent ShowInfoDownloadNewVersion. The popup is not hidden
    /// here.
    /// </summary>
    private void GoToDownloadNewVersion()
    {
        Application.OpenURL(linkNewVersionDownload);
    }

    /// <summary>
    /// Opens the fixed address. The popup stays visible afterwards.
    /// </summary>
    private void GoToDownload()
    {
        Application.OpenURL("http://game.example/download");
    }

    /// <summary>
    /// button2 runs logout and button4 runs Exit, which quits the application.
    /// </summary>
    public void ShowExit(string text)
    {
        ThreadControl.QueueOnMainThread(() =>
        {
            label.text = "^Cff9100ff" + text;

            labelButton2.text = LanguageManager.GetText("button27");
            button2.sendMessageTarget = gameObject;
            button2.SendMessageOnClickMethodName = "logout";
            button2.gameObject.SetActive(true);

            labelButton4.text = LanguageManager.GetText("label04");
            button4.sendMessageTarget = gameObject;
            button4.SendMessageOnClickMethodName = "Exit";
            button4.gameObject.SetActive(true);

            button1.gameObject.SetActive(false);
            button3.gameObject.SetActive(false);
            gameObject.SetActive(true);

            LockScene.Instance.gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// button1 sends StartInit to the App360Plugin object rather than to this popup, so clicking it
    /// does not hide the message.
    /// </summary>
    public void ShowRetry(string text)
    {
        ThreadControl.QueueOnMainThread(() =>
        {
            label.text = "^Cff9100ff" + text;

            labelButton1.text = LanguageManager.GetText("tryAgain");
            button1.sendMessageTarget = App360Plugin.Instance.gameObject;
            button1.SendMessageOnClickMethodName = "StartInit";
            button1.gameObject.SetActive(true);

            button2.gameObject.SetActive(false);
            gameObject.SetActive(true);
            button4.gameObject.SetActive(false);
            button3.gameObject.SetActive(false);

            LockScene.Instance.gameObject.SetActive(false);

        });
          
    }

    /// <summary>
    /// Caller-wired single button: target receives action on click. Nothing here hides the popup
    /// afterwards, and unlike most Show methods, this one leaves LockScene as it is.
    /// </summary>
    public void ShowInfo(string text, GameObject target, string action)
    {
        ThreadControl.QueueOnMainThread(() =>
        {
            label.text = "^Cff9100ff" + text;

            labelButton1.text = LanguageManager.GetText("accept");
            button1.sendMessageTarget = target;
            button1.SendMessageOnClickMethodName = action;
            button1.gameObject.SetActive(true);

            button2.gameObject.SetActive(false);
            button4.gameObject.SetActive(false);
            button3.gameObject.SetActive(false);
            gameObject.SetActive(true);
        });        
    }

    public void ShowPopupComfirm()
    {
    }

    /// <summary>
    /// Clears the local session, then signs out of the external account that PlayerPrefs records.
    /// OLD_ACCOUNT_TYPE 2 disconnects the game service, 1 logs out of Facebook, and any other value
    /// signs out of nothing. All three paths end in callLogout.
    /// </summary>
    public void logout()
    {
        // Overwrites the saved session file with "0" instead of deleting it, so the file still
        // exists afterwards.
        String loginFile = ConfigSQL.path + "/lastHeroSessionId.bytes";
        ConfigPlatform.WriteAllText(loginFile, "0");
        

        // Only a non-guest's saved avatar URL is cleared. Guest state is then forced to true for
        // the rest of the flow.
        if (!Config.isGuest)
        {
            PlayerPrefs.SetString("SAVE_AVATAR_URL", string.Empty);
        }
        if (PlayerPrefs.HasKey("TAT_THONG_BAO"))
        {
            PlayerPrefs.DeleteKey("TAT_THONG_BAO");
        }

        Config.isGuest = true;

        Config.avatar = null;

        // The key is read again in the else branch rather than once, and a missing key reads as 0,
        // which takes the branch that signs out of no provider.
        if (PlayerPrefs.GetInt("OLD_ACCOUNT_TYPE") == 2)
        {
            SA_Singleton<UM_GameServiceManager>.instance.Disconnect();
            callLogout();
        }
        else
        {
            if (PlayerPrefs.GetInt("OLD_ACCOUNT_TYPE") == 1)
            {
                FB.LogOut();
            }
            callLogout();
        }
    }


    /// <summary>
    /// Saves the guest flag to disk before the asynchronous part, so the flag holds even if the app
    /// stops during the wait. StartCoroutine needs this object active; it is active here when
    /// logout comes from a popup button.
    /// </summary>
    public void callLogout()
    {
        PlayerPrefs.SetString("IS_GUEST", "true");
        PlayerPrefs.Save();
        Config.showNotification = true;

        StartCoroutine(WaitToLogout());
    }

    /// <summary>
    /// Waits for a running game connection to stop before resetting config and returning to
    /// MSplash. When no ClientConnection instance exists, it resets immediately in the same frame.
    /// </summary>
    private IEnumerator WaitToLogout()
    {
        if (ClientConnection.instance != null)
        {
            if (ClientConnection.runningGame)
            {
                try
                {
                    // Closing the socket is expected to end the game session. Time scale is
                    // restored to 1, so fixedDeltaTime becomes 0.05 × 1 = 0.05 s.
                    ConfigPlatform.closeSocket();
                    Time.timeScale = 1;
                    Time.fixedDeltaTime = .05f * Time.timeScale;
                }
                catch (Exception ex)
                {
                    Debug.Log(ex.Message);
                    // If closing fails, the flag is cleared here so the wait loop below cannot
                    // spin forever.
                    ClientConnection.runningGame = false;
                }

            }

            // Polls once per frame. It ends only when other code clears runningGame, or when the
            // catch above has already cleared it.
            while (ClientConnection.runningGame)
                yield return null;
        }

        // Config is reset and the popup hidden before the scene load, so the splash scene starts
        // from clean settings with no message showing.
        Config.ResetConfig();
        gameObject.SetActive(false);
        LockScene.Instance.LoadLevel("MSplash");
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    private void OnEnable()
    {
    }

    /// <summary>
    /// Only hides the popup. LockScene, which most Show methods hid, is left hidden.
    /// </summary>
    public void Ok()
    {
        gameObject.SetActive(false);
    }

    public void Exit()
    {
        Application.Quit();
    }

    /// <summary>
    /// Hides the popup through the static Instance rather than this object, plays the close sound,
    /// and turns the close item off again.
    /// </summary>
    public void Close()
    {
		SoundManager.Instance.close();
        ThongBao.Instance.gameObject.SetActive(false);
        if (close != null)
            close.enabled = false;
        // Stops the autoHide timer by name so that a closed auto popup is not closed a second time
        // by its timer.
        StopCoroutine("autoHide");
    }

    /// <summary>
    /// When the list from getIOSLockVersion contains 212, only a dismiss button is shown. Otherwise
    /// button2 runs GoToDoiChip (shop tab 1) and button4 dismisses.
    /// </summary>
    public void ShowInfoBuyChip(string text)
    {
        ThreadControl.QueueOnMainThread(() =>
        {
            label.text = "^Cff9100ff" + text;
        var ios = ConfigKeyInfo.getIOSLockVersion();
            if (!ios.Contains(212))
            {
                // The caption joins two localized texts with no separator between them.
                labelButton2.text = LanguageManager.GetText("button17") + LanguageManager.GetText("balance01");
                button2.sendMessageTarget = gameObject;
                button2.SendMessageOnClickMethodName = "GoToDoiChip";
                button2.gameObject.SetActive(true);

                labelButton4.text = LanguageManager.GetText("button11");
                button4.sendMessageTarget = gameObject;
                button4.SendMessageOnClickMethodName = "Ok";
                button4.gameObject.SetActive(true);

                button1.gameObject.SetActive(false);
                button3.gameObject.SetActive(false);
            }
            else
            {
                labelButton1.text = LanguageManager.GetText("button11");
                button1.sendMessageTarget = gameObject;
                button1.SendMessageOnClickMethodName = "Ok";
                button1.gameObject.SetActive(true);

                button2.gameObject.SetActive(false);
                button3.gameObject.SetActive(false);
                button4.gameObject.SetActive(false);
            }

            gameObject.SetActive(true);
            LockScene.Instance.gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// Shows only a dismiss button when the list from getIOSLockVersion contains 212, or when the
    /// current screen is one of ten named game screens. Otherwise button2 runs GoToDoiGem and
    /// button4 dismisses.
    /// </summary>
    public void ShowInfoBuyGem(string text)
    {
        ThreadControl.QueueOnMainThread(() =>
        {
            label.text = "^Cff9100ff" + text;
            var ios = ConfigKeyInfo.getIOSLockVersion();
            // Matching is exact and case-sensitive on LockScene.currentScreen. A screen not in
            // this list gets the shop button.
            if (ios.Contains(212) || LockScene.currentScreen.Equals("MauBinhScreen") || LockScene.currentScreen.Equals("TienLenMienBacScreen") || LockScene.currentScreen.Equals("TienLenMienNamDemLaScreen") || LockScene.currentScreen.Equals("TienLenMienNamScreen") || LockScene.currentScreen.Equals("TaLaScreen") || LockScene.currentScreen.Equals("XocDiaScreen") || LockScene.currentScreen.Equals("BauCuaScreen") || LockScene.currentScreen.Equals("XamScreen") || LockScene.currentScreen.Equals("LiengScreen") || LockScene.currentScreen.Equals("BaCayScreen"))
            {
                labelButton1.text = LanguageManager.GetText("button11");
                button1.sendMessageTarget = gameObject;
                button1.SendMessageOnClickMethodName = "Ok";
                button1.gameObject.SetActive(true);

                button2.gameObject.SetActive(false);
                button3.gameObject.SetActive(false);
                button4.gameObject.SetActive(false);
            }
            else
            {
                labelButton2.text = LanguageManager.GetText("button17") + LanguageManager.GetText("balance02");
                button2.sendMessageTarget = gameObject;
                button2.SendMessageOnClickMethodName = "GoToDoiGem";
                button2.gameObject.SetActive(true);

                labelButton4.text = LanguageManager.GetText("button11");
                button4.sendMessageTarget = gameObject;
                button4.SendMessageOnClickMethodName = "Ok";
                button4.gameObject.SetActive(true);

                button1.gameObject.SetActive(false);
                button3.gameObject.SetActive(false);
            }

            gameObject.SetActive(true);
            LockScene.Instance.gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// Captions come from the caller. button1 sends GoToEnergy and button2 sends Ok, both to the
    /// static Instance's object. LockScene is not touched.
    /// </summary>
    public void ShowInfoBuyEnergy(string text, string textButton1, string textButton2)
    {
        ThreadControl.QueueOnMainThread(() =>
        {
            label.text = "^Cff9100ff" + text;
            labelButton1.text = textButton1;
            labelButton2.text = textButton2;
            button1.sendMessageTarget = Instance.gameObject;
            button1.SendMessageOnClickMethodName = "GoToEnergy";
            button2.sendMessageTarget = Instance.gameObject;
            button2.SendMessageOnClickMethodName = "Ok";
            button1.gameObject.SetActive(true);
            button2.gameObject.SetActive(true);
            button4.gameObject.SetActive(false);
            button3.gameObject.SetActive(false);
            gameObject.SetActive(true);
        });
        
    }

    /// <summary>
    /// Only hides the popup.
    /// </summary>
    private void GoToNapTien()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Reached from button1 of ShowInfoReconnect.
    /// </summary>
    private void GoToLogin()
    {
        WaitToReconnect();
    }

    /// <summary>
    /// Chooses between a full restart and a light reconnect based on the current screen name.
    /// </summary>
    private void WaitToReconnect()
    {
        // On the splash screen itself, the whole config is reset and MSplash is loaded again.
        if (LockScene.currentScreen.Equals("MSplash"))
        {
            // Da vao MSplash truoc do, bi mat ket noi
            Config.ResetConfig();
            LockScene.Instance.LoadLevel("MSplash");
        }
        else
        {
            // Reset config de co the reconnect
            Config.ResetConfigMini();
            // Anywhere else, only part of the config is reset before reconnecting, and LockScene
            // is shown again while the connection is rebuilt.
            ClientConnection.reConnectSV();
            gameObject.SetActive(false);
            LockScene.Instance.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Sent by the second button of ShowInfoReconnect and ShowPopupExit.
    /// </summary>
    private void Quit()
    {
        Application.Quit();
    }

    /// <summary>
    /// Runs directly, not queued, and first tears down the connection. If closing the socket
    /// throws, only the message is logged and the popup is still shown.
    /// </summary>
    public void ShowInfoReconnect(string text, string textButton1, string textButton2)
    {
        try
        {
            ConfigPlatform.closeSocket();
            Time.timeScale = 1;
            Time.fixedDeltaTime = .05f * Time.timeScale;
        }
        catch (Exception ex)
        {
            Debug.Log(ex.Message);
        }


        // Stops every coroutine on an open TienLenBaseScreen, so its timed game steps don't run
        // while disconnected.
        if (TienLenBaseScreen.Instance != null)
        {
            TienLenBaseScreen.Instance.StopAllCoroutines();
        }
        Debug.Log("Call disconnect");
        label.text = "^Cff9100ff" + text;
        labelButton1.text = textButton1;
        labelButton2.text = textButton2;
        button1.sendMessageTarget = gameObject;
        button1.SendMessageOnClickMethodName = "GoToLogin";
        // button2 targets the static Instance's object and button1 targets this object. Both are
        // the same object when only one popup exists.
        button2.sendMessageTarget = Instance.gameObject;
        button2.SendMessageOnClickMethodName = "Quit";
        button1.gameObject.SetActive(true);
        button2.gameObject.SetActive(true);
        button4.gameObject.SetActive(false);
        button3.gameObject.SetActive(false);
        gameObject.SetActive(true);
        LockScene.Instance.gameObject.SetActive(false);
    }

    /// <summary>
    /// Two-button confirm. Despite their names, textButton1 goes on button2, which sends action to
    /// target, and textButton2 goes on button4, which dismisses.
    /// </summary>
    public void ShowInfo(string text, string textButton1, string textButton2, GameObject target, string action)
    {
        label.text = "^Cff9100ff" + text;
        labelButton2.text = textButton1;
        labelButton4.text = textButton2;
        button2.sendMessageTarget = target;
        button2.SendMessageOnClickMethodName = action;
        button4.sendMessageTarget = gameObject;
        button4.SendMessageOnClickMethodName = "Ok";
        button2.gameObject.SetActive(true);
        button4.gameObject.SetActive(true);
       
        button1.gameObject.SetActive(false);
        button3.gameObject.SetActive(false);
        gameObject.SetActive(true);

        LockScene.Instance.gameObject.SetActive(false);
    }

    /// <summary>
    /// Both buttons send to the same target with different method names. This is the one ShowInfo
    /// overload that also enables the close item.
    /// </summary>
    public void ShowInfo(string text, string textButton1, string textButton2, GameObject target, string actionButton1,
        string acctionButton2)
    {
        label.text = "^Cff9100ff" + text;
        labelButton1.text = textButton1;
        labelButton2.text = textButton2;
        button1.sendMessageTarget = target;
        button1.SendMessageOnClickMethodName = actionButton1;
        button2.sendMessageTarget = target;
        button2.SendMessageOnClickMethodName = acctionButton2;
        button1.gameObject.SetActive(true);
        button2.gameObject.SetActive(true);
        button4.gameObject.SetActive(false);
        button3.gameObject.SetActive(false);

        // Unlike Awake, Close and ShowInfoAutoClose, this line does not check close for null.
        close.enabled = true;

        gameObject.SetActive(true);

        LockScene.Instance.gameObject.SetActive(false);
    }

    /// <summary>
    /// Like the five-argument overload, but button4 also sends to a caller-chosen target and method
    /// instead of Ok.
    /// </summary>
    public void ShowInfo(string text, string textButton1, string textButton2, GameObject target1, GameObject target2,
        string actionButton1, string acctionButton2)
    {
        label.text = "^Cff9100ff" + text;
        labelButton2.text = textButton1;
        labelButton4.text = textButton2;
        button2.sendMessageTarget = target1;
        button2.SendMessageOnClickMethodName = actionButton1;
        button4.sendMessageTarget = target2;
        button4.SendMessageOnClickMethodName = acctionButton2;
        button4.gameObject.SetActive(true);
        button2.gameObject.SetActive(true);
       
        button1.gameObject.SetActive(false);
        button3.gameObject.SetActive(false);

        gameObject.SetActive(true);

        LockScene.Instance.gameObject.SetActive(false);
    }

    /// <summary>
    /// Exit confirmation built from localized texts. It runs directly, and LockScene is left as it
    /// is.
    /// </summary>
    public void ShowPopupExit()
    {
        label.text = "^Cff9100ff" + LanguageManager.GetText("textComfirmExit");
        labelButton1.text = LanguageManager.GetText("textOk");
        labelButton2.text = LanguageManager.GetText("textCancle");
        button1.sendMessageTarget = gameObject;
        button1.SendMessageOnClickMethodName = "Quit";
        button2.sendMessageTarget = gameObject;
        button2.SendMessageOnClickMethodName = "Ok";
        button1.gameObject.SetActive(true);
        button2.gameObject.SetActive(true);
        button4.gameObject.SetActive(false);
        button3.gameObject.SetActive(false);

        gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides the popup after 5 seconds, but only if the label still shows the text it showed at the
    /// start. For example, if message A is auto-shown and ShowInfo shows B three seconds later, the
    /// label holds B at the five-second mark and B stays up. WaitForSeconds counts scaled time, so
    /// the delay depends on Time.timeScale.
    /// </summary>
    private IEnumerator autoHide()
    {
        string shownText = label.text;
        yield return new WaitForSeconds(5);
        if (label.text == shownText)
            Close();
    }

    /// <summary>
    /// A notice with no buttons that closes itself after the autoHide delay. The close item is
    /// enabled so it can also be dismissed by hand.
    /// </summary>
    public void ShowInfoAutoClose(string text)
    {
        ThreadControl.QueueOnMainThread(() =>
        {
            label.text = "^Cff9100ff" + text;
            button1.gameObject.SetActive(false);
            button2.gameObject.SetActive(false);
            if (close != null)
            {
                close.enabled = true;
            }
            button4.gameObject.SetActive(false);
            button3.gameObject.SetActive(false);

            gameObject.SetActive(true);

            // Started after SetActive(true) because Unity does not run coroutines on an inactive
            // object.
            StartCoroutine(autoHide());
        });        
    }

    /// <summary>
    /// The message is the thongbao02 template with the balance02 name in its {0} slot. When the
    /// getIOSLockVersion list contains 212, only a cancel button is shown; otherwise button2 runs
    /// GoToDoiGem.
    /// </summary>
    public void ShowInfoNotEnoughGem()
    {
        ThreadControl.QueueOnMainThread(() =>
        {
            label.text = "^Cff9100ff" + string.Format(LanguageManager.GetText("thongbao02"), LanguageManager.GetText("balance02"));
            var ios = ConfigKeyInfo.getIOSLockVersion();
            if (!ios.Contains(212))
            {
                labelButton2.text = LanguageManager.GetText("button17") + LanguageManager.GetText("balance02");
                labelButton4.text = LanguageManager.GetText("textCancle");
                button2.sendMessageTarget = Instance.gameObject;
                button2.SendMessageOnClickMethodName = "GoToDoiGem";
                button4.sendMessageTarget = Instance.gameObject;
                button4.SendMessageOnClickMethodName = "Ok";

                button1.gameObject.SetActive(false);
                button2.gameObject.SetActive(true);
                button4.gameObject.SetActive(true);
                button3.gameObject.SetActive(false);
            }
            else
            {
                labelButton1.text = LanguageManager.GetText("textCancle");
                button1.sendMessageTarget = Instance.gameObject;
                button1.SendMessageOnClickMethodName = "Ok";

                button1.gameObject.SetActive(true);
                button2.gameObject.SetActive(false);
                button4.gameObject.SetActive(false);
                button3.gameObject.SetActive(false);
            }            

            gameObject.SetActive(true);

            LockScene.Instance.gameObject.SetActive(false);
        });


    }

    /// <summary>
    /// Same layout as ShowInfoNotEnoughGem, using the balance01 name and sending GoToDoiGold, which
    /// opens shop tab 1.
    /// </summary>
    public void ShowInfoNotEnoughGold()
    {
        ThreadControl.QueueOnMainThread(() =>
        {
            label.text = "^Cff9100ff" + string.Format(LanguageManager.GetText("thongbao02"), LanguageManager.GetText("balance01"));
            var ios = ConfigKeyInfo.getIOSLockVersion();
            if (!ios.Contains(212))
            {

                labelButton2.text = LanguageManager.GetText("button17") + LanguageManager.GetText("balance01");
                labelButton4.text = LanguageManager.GetText("textCancle");
                button2.sendMessageTarget = Instance.gameObject;
                button2.SendMessageOnClickMethodName = "GoToDoiGold";
                button4.sendMessageTarget = Instance.gameObject;
                button4.SendMessageOnClickMethodName = "Ok";
                button2.gameObject.SetActive(true);
                button4.gameObject.SetActive(true);

                button1.gameObject.SetActive(false);
                button3.gameObject.SetActive(false);
            }
            else
            {
                labelButton1.text = LanguageManager.GetText("textCancle");
                button1.sendMessageTarget = Instance.gameObject;
                button1.SendMessageOnClickMethodName = "Ok";

                button1.gameObject.SetActive(true);
                button2.gameObject.SetActive(false);
                button3.gameObject.SetActive(false);
                button4.gameObject.SetActive(false);
            }


            gameObject.SetActive(true);
            LockScene.Instance.gameObject.SetActive(false);
        }); 
    }

    /// <summary>
    /// Only hides the popup.
    /// </summary>
    public void GoToPayment()
    {
        Ok();
    }

    /// <summary>
    /// Opens the daily gift popup only when none exists and the list has at least one gift. The
    /// received flag is set before the popup is created. An empty list only writes a log line.
    /// </summary>
    public void ReceiveDailyGold(List<Gift> _listGifts)
    {
        if (DailyGoldPopup.Instance == null)
        {
            if (_listGifts.Count > 0)
            {
                Config.isReceiveDailyGold = true;
                DailyGoldPopup dailyGoldPopup =
                    Instantiate(Resources.Load("DailyGoldPopup", typeof(DailyGoldPopup))) as
                        DailyGoldPopup;
                dailyGoldPopup.ReceiveListGift(_listGifts);
            }
            else Debug.Log("ReceiveDailyGoldReceiveDailyGoldReceiveDailyGoldReceiveDailyGold");
        }
    }

    /// <summary>
    /// button2 sends "tra" and button4 dismisses. Only info is shown.
    /// </summary>
    public void TraNo(long chip, string info)
    {
        ThreadControl.QueueOnMainThread(() =>
        {

            label.text = "^Cff9100ff" + info;

            labelButton2.text = LanguageManager.GetText("button16");
            button2.sendMessageTarget = gameObject;
            button2.SendMessageOnClickMethodName = "tra";
            button2.gameObject.SetActive(true);

            labelButton4.text = LanguageManager.GetText("button11");
            button4.sendMessageTarget = gameObject;
            button4.SendMessageOnClickMethodName = "Ok";
            button4.gameObject.SetActive(true);

            button1.gameObject.SetActive(false);
            button3.gameObject.SetActive(false);
            gameObject.SetActive(true);

            LockScene.Instance.gameObject.SetActive(false);
        });

    }

    /// <summary>
    /// Sends the request first, then hides the popup.
    /// </summary>
    private void tra()
    {
        ClientRequest.sendTrano();
        Ok();
    }

    /// <summary>
    /// type picks what the single button plays: 1 is the coin effect, 2 is the gem effect, and any
    /// other value plays both. For example, 0 or 3 both run ShowCoinAndGemEffect.
    /// </summary>
    public void ShowInfoWithCoinEffect(string text, int type)
    {
        ThreadControl.QueueOnMainThread(() =>
        {
            label.text = "^Cff9100ff" + text;

            labelButton1.text = LanguageManager.GetText("button10");
            button1.sendMessageTarget = gameObject;
            if (type == 1)
                button1.SendMessageOnClickMethodName = "ShowCoinEffect";
            else if (type == 2)
                button1.SendMessageOnClickMethodName = "ShowGemEffect";
            else button1.SendMessageOnClickMethodName = "ShowCoinAndGemEffect";
            button1.gameObject.SetActive(true);

            button2.gameObject.SetActive(false);
            gameObject.SetActive(true);
            button3.gameObject.SetActive(false);
            button4.gameObject.SetActive(false);

            LockScene.Instance.gameObject.SetActive(false);
        });

    }

    /// <summary>
    /// The effect starts before the popup is hidden. The effect objects are separate fields, so
    /// hiding the popup does not stop them from the shown code.
    /// </summary>
    private void ShowCoinEffect()
    {
        coinEffect.StartCoin();
        gameObject.SetActive(false);
    }

    private void ShowGemEffect()
    {
        gemEffect.StartCoin();
        gameObject.SetActive(false);
    }

    private void ShowCoinAndGemEffect()
    {
        coinEffect.StartCoin();
        gemEffect.StartCoin();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Mission prompts share one layout: button2 runs a GoToPlay handler for one game, and button4
    /// dismisses.
    /// </summary>
    public void ShowMissionThanhThaoTLMN(string text)
    {
        ThreadControl.QueueOnMainThread(() =>
        {
            label.text = "^Cff9100ff" + text;
            labelButton2.text = LanguageManager.GetText("button18");
            button2.sendMessageTarget = gameObject;
            button2.SendMessageOnClickMethodName = "GoToPlayTLMN";
            button2.gameObject.SetActive(true);

            labelButton4.text = LanguageManager.GetText("button06");
            button4.sendMessageTarget = gameObject;
            button4.SendMessageOnClickMethodName = "Ok";
            button4.gameObject.SetActive(true);

            button1.gameObject.SetActive(false);
            button3.gameObject.SetActive(false);

            gameObject.SetActive(true);

            LockScene.Instance.gameObject.SetActive(false);

        });
    }

    /// <summary>
    /// Sets the table id and favorite game to the same code, then loads ManageTableScreen. The
    /// other GoToPlay methods follow this pattern with their own code.
    /// </summary>
    public void GoToPlayTLMN()
    {
        Ok();
        Config.gameTID = new TID(0, 3, "tlmn");
        Config.favoriteGame = "tlmn";
        LockScene.Instance.LoadLevel("ManageTableScreen");
    }

    /// <summary>
    /// Mission prompt whose button2 runs GoToPlayDEMLA.
    /// </summary>
    public void ShowMissionThanhThaoTLMNDEMLA(string text)
    {
        ThreadControl.QueueOnMainThread(() =>
        {
            label.text = "^Cff9100ff" + text;
            labelButton2.text = LanguageManager.GetText("button18");
            button2.sendMessageTarget = gameObject;
            button2.SendMessageOnClickMethodName = "GoToPlayDEMLA";
            button2.gameObject.SetActive(true);

            labelButton4.text = LanguageManager.GetText("button06");
            button4.sendMessageTarget = gameObject;
            button4.SendMessageOnClickMethodName = "Ok";
            button4.gameObject.SetActive(true);

            button1.gameObject.SetActive(false);
            button3.gameObject.SetActive(false);

            gameObject.SetActive(true);

            LockScene.Instance.gameObject.SetActive(false);

        });
    }

    /// <summary>
    /// Uses the code "tldl" for both the table id and the favorite game.
    /// </summary>
    public void GoToPlayDEMLA()
    {
        Ok();
        Config.gameTID = new TID(0, 3, "tldl");
        Config.favoriteGame = "tldl";
        LockScene.Instance.LoadLevel("ManageTableScreen");
    }

    /// <summary>
    /// Mission prompt whose button2 runs GoToPlayTLMB.
    /// </summary>
    public void ShowMissionThanhThaoTLMB(string text)
    {
        ThreadControl.QueueOnMainThread(() =>
        {
            label.text = "^Cff9100ff" + text;
            labelButton2.text = LanguageManager.GetText("button18");
            button2.sendMessageTarget = gameObject;
            button2.SendMessageOnClickMethodName = "GoToPlayTLMB";
            button2.gameObject.SetActive(true);

            labelButton4.text = LanguageManager.GetText("button06");
            button4.sendMessageTarget = gameObject;
            button4.SendMessageOnClickMethodName = "Ok";
            button4.gameObject.SetActive(true);

            button1.gameObject.SetActive(false);
            button3.gameObject.SetActive(false);

            gameObject.SetActive(true);

            LockScene.Instance.gameObject.SetActive(false);

        });
    }

    /// <summary>
    /// Uses the code "tlmb" for both the table id and the favorite game.
    /// </summary>
    public void GoToPlayTLMB()
    {
        Ok();
        Config.gameTID = new TID(0, 3, "tlmb");
        Config.favoriteGame = "tlmb";
        LockScene.Instance.LoadLevel("ManageTableScreen");
    }

    /// <summary>
    /// Mission prompt whose button2 runs GoToPlayXAM.
    /// </summary>
    public void ShowMissionThanhThaoXAM(string text)
    {
        ThreadControl.QueueOnMainThread(() =>
        {
            label.text = "^Cff9100ff" + text;
            labelButton2.text = LanguageManager.GetText("button18");
            button2.sendMessageTarget = gameObject;
            button2.SendMessageOnClickMethodName = "GoToPlayXAM";
            button2.gameObject.SetActive(true);

            labelButton4.text = LanguageManager.GetText("button06");
            button4.sendMessageTarget = gameObject;
            button4.SendMessageOnClickMethodName = "Ok";
            button4.gameObject.SetActive(true);

            button1.gameObject.SetActive(false);
            button3.gameObject.SetActive(false);

            gameObject.SetActive(true);

            LockScene.Instance.gameObject.SetActive(false);
        });
        
    }

    public void GoToPlayXAM()
    {
        Ok();
        Config.gameTID = new TID(0, 3, "xam");
        Config.favoriteGame = "xam";
        LockScene.Instance.LoadLevel("ManageTableScreen");
    }

    /// <summary>
    /// Mission prompt whose button2 runs GoToPlayBINH.
    /// </summary>
    public void ShowMissionThanhThaoBINH(string text)
    {
        ThreadControl.QueueOnMainThread(() =>
        {
            
            label.text = "^Cff9100ff" + text;
            labelButton2.text = LanguageManager.GetText("button18");
            button2.sendMessageTarget = gameObject;
            button2.SendMessageOnClickMethodName = "GoToPlayBINH";
            button2.gameObject.SetActive(true);

            labelButton4.text = LanguageManager.GetText("button06");
            button4.sendMessageTarget = gameObject;
            button4.SendMessageOnClickMethodName = "Ok";
            button4.gameObject.SetActive(true);

            button1.gameObject.SetActive(false);
            button3.gameObject.SetActive(false);

            gameObject.SetActive(true);

            LockScene.Instance.gameObject.SetActive(false);
        });
        
    }

    public void GoToPlayBINH()
    {
        Ok();
        Config.gameTID = new TID(0, 3, "binh");
        Config.favoriteGame = "binh";
        LockScene.Instance.LoadLevel("ManageTableScreen");
    }

    /// <summary>
    /// Same pattern with the code "bacay".
    /// </summary>
    public void GoToPlay3CAY()
    {
        Ok();
        Config.gameTID = new TID(0, 3, "bacay");
        Config.favoriteGame = "bacay";
        LockScene.Instance.LoadLevel("ManageTableScreen");
    }

    /// <summary>
    /// Mission prompt whose button2 runs GoToShop.
    /// </summary>
    public void ShowMissionShop(string text)
    {
        ThreadControl.QueueOnMainThread(() =>
        {
            label.text = "^Cff9100ff" + text;
            labelButton2.text = LanguageManager.GetText("button18");
            button2.sendMessageTarget = gameObject;
            button2.SendMessageOnClickMethodName = "GoToShop";
            button2.gameObject.SetActive(true);

            labelButton4.text = LanguageManager.GetText("button06");
            button4.sendMessageTarget = gameObject;
            button4.SendMessageOnClickMethodName = "Ok";
            button4.gameObject.SetActive(true);

            button1.gameObject.SetActive(false);
            button3.gameObject.SetActive(false);

            gameObject.SetActive(true);

            LockScene.Instance.gameObject.SetActive(false);
        });
        
    }

    /// <summary>
    /// Opens the shop without choosing a tab, then destroys the PopupMission object, so it expects
    /// a mission popup to be open.
    /// </summary>
    private void GoToShop()
    {
        Ok();        
        if (TheNewShop.Instance == null)
        {
            TheNewShop theNewShop = Instantiate(Resources.Load("theNewShop", typeof(TheNewShop))) as TheNewShop;
            theNewShop.transform.parent = LockScene.currentScreenObject.transform;
        }
        Destroy(PopupMission.Instance.gameObject);
    }

    /// <summary>
    /// The single button's caption is the literal "Ok", and clicking it tells the server that the
    /// player is active.
    /// </summary>
    public void ShowAFK()
    {
        ThreadControl.QueueOnMainThread(() =>
        {
            label.text = "^Cff9100ff" + LanguageManager.GetText("thongbao03");
            labelButton1.text = "Ok";
            button1.sendMessageTarget = gameObject;
            button1.SendMessageOnClickMethodName = "SendNotAFK";
            button1.gameObject.SetActive(true);

            button2.gameObject.SetActive(false);
            gameObject.SetActive(true);
            button3.gameObject.SetActive(false);
            button4.gameObject.SetActive(false);

            LockScene.Instance.gameObject.SetActive(false);
        });
        
    }

    /// <summary>
    /// Hides the popup before sending the request.
    /// </summary>
    private void SendNotAFK()
    {
        gameObject.SetActive(false);
        ClientRequest.SendNotAFK();
    }

    /// <summary>
    /// Mission prompt whose button2 runs GoToLikeFanPage.
    /// </summary>
    public void ShowMissionLikeFanPage(string text)
    {
        ThreadControl.QueueOnMainThread(() =>
        {
            label.text = "^Cff9100ff" + text;
            labelButton2.text = LanguageManager.GetText("button18");
            button2.sendMessageTarget = gameObject;
            button2.SendMessageOnClickMethodName = "GoToLikeFanPage";
            button2.gameObject.SetActive(true);

            labelButton4.text = LanguageManager.GetText("button06");
            button4.sendMessageTarget = gameObject;
            button4.SendMessageOnClickMethodName = "Ok";
            button4.gameObject.SetActive(true);

            button1.gameObject.SetActive(false);
            button3.gameObject.SetActive(false);

            gameObject.SetActive(true);

            LockScene.Instance.gameObject.SetActive(false);

        });
    }

    /// <summary>
    /// Hides the popup, then hands the mission to PluginAPI. GoToVote5 and GoToShare do the same
    /// for their missions.
    /// </summary>
    public void GoToLikeFanPage()
    {
        Ok();
        PluginAPI.Instance.MissionLikeFanPage();
    }

    /// <summary>
    /// Mission prompt whose button2 runs GoToVote5.
    /// </summary>
    public void ShowMissionVote(string text)
    {
        ThreadControl.QueueOnMainThread(() =>
        {
            label.text = "^Cff9100ff" + text;
            labelButton2.text = LanguageManager.GetText("button18");
            button2.sendMessageTarget = gameObject;
            button2.SendMessageOnClickMethodName = "GoToVote5";
            button2.gameObject.SetActive(true);

            labelButton4.text = LanguageManager.GetText("button06");
            button4.sendMessageTarget = gameObject;
            button4.SendMessageOnClickMethodName = "Ok";
            button4.gameObject.SetActive(true);

            button1.gameObject.SetActive(false);
            button3.gameObject.SetActive(false);

            gameObject.SetActive(true);

            LockScene.Instance.gameObject.SetActive(false);

        });
    }

    public void GoToVote5()
    {
        Ok();
        PluginAPI.Instance.MissionVote();
    }

    /// <summary>
    /// Mission prompt whose button2 runs GoToShare.
    /// </summary>
    public void ShowMissionShare(string text)
    {
        ThreadControl.QueueOnMainThread(() =>
        {
            label.text = "^Cff9100ff" + text;
            labelButton2.text = LanguageManager.GetText("button18");
            button2.sendMessageTarget = gameObject;
            button2.SendMessageOnClickMethodName = "GoToShare";
            button2.gameObject.SetActive(true);

            labelButton4.text = LanguageManager.GetText("button06");
            button4.sendMessageTarget = gameObject;
            button4.SendMessageOnClickMethodName = "Ok";
            button4.gameObject.SetActive(true);

            button1.gameObject.SetActive(false);
            button3.gameObject.SetActive(false);

            gameObject.SetActive(true);

            LockScene.Instance.gameObject.SetActive(false);

        });
    }

    public void GoToShare()
    {
        Ok();
        PluginAPI.Instance.MissionShare();
    }

    /// <summary>
    /// Mission prompt whose button2 runs GoToPlayXOCDIA.
    /// </summary>
    public void ShowMissionThanhThaoXOCDIA(string text)
    {
        ThreadControl.QueueOnMainThread(() =>
        {
            label.text = "^Cff9100ff" + text;
            labelButton2.text = LanguageManager.GetText("button18");
            button2.sendMessageTarget = gameObject;
            button2.SendMessageOnClickMethodName = "GoToPlayXOCDIA";
            button2.gameObject.SetActive(true);

            labelButton4.text = LanguageManager.GetText("button06");
            button4.sendMessageTarget = gameObject;
            button4.SendMessageOnClickMethodName = "Ok";
            button4.gameObject.SetActive(true);

            button1.gameObject.SetActive(false);
            button3.gameObject.SetActive(false);

            gameObject.SetActive(true);

            LockScene.Instance.gameObject.SetActive(false);

        });
    }

    public void GoToPlayXOCDIA()
    {
        Ok();
        Config.gameTID = new TID(0, 3, "xocdia");
        Config.favoriteGame = "xocdia";
        LockScene.Instance.LoadLevel("ManageTableScreen");
    }

    /// <summary>
    /// Mission prompt whose button2 runs GoToPlayTALA.
    /// </summary>
    public void ShowMissionThanhThaoTALA(string text)
    {
        ThreadControl.QueueOnMainThread(() =>
        {
            label.text = "^Cff9100ff" + text;
            labelButton2.text = LanguageManager.GetText("button18");
            button2.sendMessageTarget = gameObject;
            button2.SendMessageOnClickMethodName = "GoToPlayTALA";
            button2.gameObject.SetActive(true);

            labelButton4.text = LanguageManager.GetText("button06");
            button4.sendMessageTarget = gameObject;
            button4.SendMessageOnClickMethodName = "Ok";
            button4.gameObject.SetActive(true);

            button1.gameObject.SetActive(false);
            button3.gameObject.SetActive(false);

            gameObject.SetActive(true);

            LockScene.Instance.gameObject.SetActive(false);

        });
    }

    /// <summary>
    /// The method name and the game code differ here: the code written is "phom".
    /// </summary>
    public void GoToPlayTALA()
    {
        Ok();
        Config.gameTID = new TID(0, 3, "phom");
        Config.favoriteGame = "phom";
        LockScene.Instance.LoadLevel("ManageTableScreen");
    }


    /// <summary>
    /// Mission prompt whose button2 runs GoToPlayBAUCUA.
    /// </summary>
    public void ShowMissionThanhThaoBAUCUA(string text)
    {
        ThreadControl.QueueOnMainThread(() =>
        {
            label.text = "^Cff9100ff" + text;
            labelButton2.text = LanguageManager.GetText("button18");
            button2.sendMessageTarget = gameObject;
            button2.SendMessageOnClickMethodName = "GoToPlayBAUCUA";
            button2.gameObject.SetActive(true);

            labelButton4.text = LanguageManager.GetText("button06");
            button4.sendMessageTarget = gameObject;
            button4.SendMessageOnClickMethodName = "Ok";
            button4.gameObject.SetActive(true);

            button1.gameObject.SetActive(false);
            button3.gameObject.SetActive(false);

            gameObject.SetActive(true);

            LockScene.Instance.gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// Uses the code "baucua" for both the table id and the favorite game.
    /// </summary>
    public void GoToPlayBAUCUA()
    {
        Ok();
        Config.gameTID = new TID(0, 3, "baucua");
        Config.favoriteGame = "baucua";
        LockScene.Instance.LoadLevel("ManageTableScreen");
    }
}
