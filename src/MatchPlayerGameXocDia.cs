/*
 * Drives one seat at the table. It binds a MatchPlayer to the name, chip, avatar and VIP widgets,
 * shows timed chat bubbles and emotes, shows the round's win or loss, and runs the side-bet panel
 * aimed at that seat. SetMatchPlayer and ResetMatchPlayer fill or empty the seat, and SetInfoUser
 * snapshots cashBeginMatch so SetMatchEnd can later show cashBeginMatch plus goldWin. The side-bet
 * panel changes only through changeDatbienState, which reads the seat's player, the local user in
 * Config and the boss seat on XocDiaScreen.Instance, so all of these must exist before any state
 * change, including the one in Start. Callers set goldWin with SetGoldWin before SetMatchEnd, and
 * set bienModel through acceptDatBien before the ACCEPT state is shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using tofu.god.model;
using UnityEngine;

public class MatchPlayerGameXocDia : MonoBehaviour
{
    public tofu.god.model.MatchPlayer matchPlayer;

    public tk2dTextMesh     txtName;
    public tk2dTextMesh     txtChip;

    public Renderer     avatar;
    public GameObject   userObj;

    /// <summary>
    /// Chip balance captured when SetInfoUser binds a player; for the local player, SetMatchEnd
    /// adds goldWin to it to build the balance text.
    /// </summary>
    public long cashBeginMatch;
    /// <summary>
    /// Zeroed on each bind; ShowChangeChip2 subtracts it from cash before display.
    /// </summary>
    public long cashBalanceMatch;

    //-------------------
    public tk2dTextMesh             txtAmountDanhBien;
    public tk2dTextMesh             txtStateDanhBien;
    public GameObject               danhbienObj;
    /// <summary>
    /// The slider value times 4 is truncated to an index from 0 to 4, so this array needs at least
    /// five entries. Index 0 means no bet is sent.
    /// </summary>
    public int[]                    tileMocCanGat = {0, 5, 10, 15, 20};//0/4,1/4,2/4,3/4,1...//gấp nhiêu lần so với minbit

    /// <summary>
    /// Bet stored by acceptDatBien; the ACCEPT state reads its soloType and amount, so it must be
    /// set before that state is entered.
    /// </summary>
    public XocDiaDatBienModel       bienModel;
    public GameObject               khungDanhbienObj;

    /// <summary>
    /// Written through changeDatbienState everywhere except SetMatchPlayer, which sets NODISPLAY
    /// directly without toggling the panel objects.
    /// </summary>
    public STATE_DATBIEN            stateDatbien;
    
    public enum STATE_DATBIEN
    {
        NODISPLAY       = 0,//nothing
        DATBIEN         = 1,
        ACCEPT          = 2,
        DISACCEPT       = 3,
        WAITING         = 4,
        RECEIVE         = 5,//hien thi giai ket qua
        ENDTIME         = 6,//hien thi het thời gian
        RECONNECT       = 7
    }
    //----------------------
    public GameObject   quickInviteObj;
    /// <summary>
    /// Starts empty, so the first non-empty avatar URL triggers a load; later binds reload only
    /// when the URL changes.
    /// </summary>
    private string      lastavatarURL               = string.Empty;

    public tk2dSprite   iconVip;
    public GameObject   vipObj;
    public GameObject   dangGiaoDichObj;
    public GameObject   homeObj;
    public tk2dSpriteAnimator emotion;
    public tk2dTextMesh     chatText;
    public tk2dSlicedSprite chatLB;

    public long goldWin;
    public tk2dTextMesh goldLabel;
    public tk2dSprite waitPlayerText;
    public Vector3 posPopupInfo = new Vector3(0f, 0f, 100f);

    public tk2dUIScrollbar slideBit;

    /// <summary>
    /// Hides the side-bet panel at startup; changeDatbienState reads XocDiaScreen.Instance, so that
    /// screen must already exist here.
    /// </summary>
    void Start()
    {
        changeDatbienState(STATE_DATBIEN.NODISPLAY);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Hides the panel only while it shows the bet controls; stateDatbien keeps its value, and
    /// other states keep their message visible.
    /// </summary>
    public void                 EndDatBien()
    {
        if(stateDatbien == STATE_DATBIEN.DATBIEN)
        {
            khungDanhbienObj.SetActive(false);
            danhbienObj.SetActive(false);
            txtStateDanhBien.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// The invite button shows only on an empty seat; nothing happens when quickInviteObj is
    /// unassigned.
    /// </summary>
    public void setQuickInvite()
    {
        if(quickInviteObj != null)
        {
            if(this.matchPlayer == null)
                quickInviteObj.gameObject.SetActive(true);
            else
                quickInviteObj.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Sends a quick invite for the current table only from an empty seat and only while the
    /// current screen is "XocDiaScreen".
    /// </summary>
    public void                 QuickInvite()
    {
        if (this.matchPlayer == null && LockScene.currentScreen.Equals("XocDiaScreen"))
            ClientRequest.SendMoiNhanh(XocDiaScreen.table.info);
    }
    /// <summary>
    /// Null empties the seat: the user widgets hide and the invite button appears. A non-null
    /// player is shown through SetInfoUser. Both paths clear the side-bet state without updating
    /// the panel objects, and both hide the dangGiaoDich marker.
    /// </summary>
    public void                 SetMatchPlayer(MatchPlayer _matchPlayer)
    {
        matchPlayer                             = _matchPlayer;
        if(this.matchPlayer != null)
        {
            userObj.SetActive(true);
            SetInfoUser();
        }
        else
        {
            userObj.SetActive(false);
        }

        //an nut quick invite
        setQuickInvite();
        stateDatbien = STATE_DATBIEN.NODISPLAY;
        SetDangGiaoDich(false);
    }
    /// <summary>
    /// Requires a non-null matchPlayer, since it reads its user at once. Refreshes the labels and
    /// hides leftovers from the last round (win label, chat, emote, waiting marker). It starts an
    /// avatar load only if the URL changed, then resets the match cash snapshot and myCuoc.
    /// </summary>
    public void                 SetInfoUser()
    {
        txtName.text                = string.Empty + matchPlayer.user.name;
        if (Config.user.tid.id == matchPlayer.user.tid.id)
        {
            txtName.color             = new Color(1, 1, 1, 1);
        }
        else
        {
            txtName.color               = new Color(1, 1, 1, 1);
        }
        // Chip text is written only when currentMoney is 1 or 2, each with its own prefix; any
        // other value leaves the previous text.
        if (Config.currentTable.info.currentMoney == 2)
        {
            txtChip.text            = "©^Cfcc530ff" + Config.ConvertAmountToShortText(matchPlayer.cash);
        }
        else if (Config.currentTable.info.currentMoney == 1)
        {
            txtChip.text            = "¶^Cfcc530ff" + Config.ConvertAmountToShortText(matchPlayer.cash);
        }

        waitPlayerText.gameObject.SetActive(false);
        goldLabel.gameObject.SetActive(false);
        chatLB.gameObject.SetActive(false);
        chatText.gameObject.SetActive(false);
        emotion.gameObject.SetActive(false);
        if (matchPlayer.user.avatarUrl != lastavatarURL)
        {
            lastavatarURL = matchPlayer.user.avatarUrl;
            // The avatar arrives asynchronously on this component's coroutine, so deactivating
            // this object stops a load that is still in progress.
            StartCoroutine(Config.LoadAvatarURL(avatar, matchPlayer.user.avatarUrl));
        }
        Config.SetVipIcon(matchPlayer.user, iconVip, vipObj);
        if(matchPlayer != null)
        {
            cashBeginMatch = matchPlayer.cash;
            cashBalanceMatch = 0;
        }

        // myCuoc is declared further down, but field initializers run before any method, so the
        // array already exists here.
        for (int i = 0; i < myCuoc.GetLength(0); i++)
        {
            myCuoc[i] = 0;
        }
    }
    public void                 SetVip(bool isVip)
    {
        vipObj.gameObject.SetActive(isVip);
    }
    public void                 SetDangGiaoDich(bool isDangGiaoDich)
    {
        dangGiaoDichObj.SetActive(isDangGiaoDich);
    }
    /// <summary>
    /// Empties the seat. It sets the default avatar, calls SetMatchPlayer(null) to swap the user
    /// widgets for the invite button, clears myCuoc, hides the side-bet panel and clears the win
    /// label.
    /// </summary>
    public void                 ResetMatchPlayer()
    {
        matchPlayer                 = null;
        //an avatar
        
        Texture2D tex                           = Resources.Load("DefaultAvatar/1", typeof(Texture2D)) as Texture2D;
        // Copies the material first, so assigning the default texture changes only this renderer
        // and not others sharing the material.
        avatar.material                         = new Material(avatar.material);
        avatar.material.mainTexture             = tex;
        lastavatarURL                           = string.Empty;

        SetDangGiaoDich(false);

        if (matchPlayer != null)
        {
            cashBeginMatch = matchPlayer.cash;
            cashBalanceMatch = 0;
        }
        SetMatchPlayer(matchPlayer);

        for (int i = 0; i < myCuoc.GetLength(0); i++)
        {
            myCuoc[i] = 0;
        }
        changeDatbienState(STATE_DATBIEN.NODISPLAY);
        SetEndFinshed();
    }
    /// <summary>
    /// Requires a bound player. Updates the stored cash without touching the label; ShowChangeChip
    /// displays it later.
    /// </summary>
    public void                 SetChip(long _chip)
    {
        matchPlayer.cash             = _chip;
    }

    /// <summary>
    /// Stores and displays the new balance; does nothing on an empty seat.
    /// </summary>
    public void                 ShowChip(long _chip)
    {
        if (matchPlayer != null)
        {
            matchPlayer.cash = _chip;
            if (Config.currentTable.info.currentMoney == 2)
            {
                txtChip.text =  "©^Cfcc530ff" + Config.ConvertAmountToShortText(matchPlayer.cash);
            }
            else if (Config.currentTable.info.currentMoney == 1)
            {
                txtChip.text = "¶^Cfcc530ff" + Config.ConvertAmountToShortText(matchPlayer.cash);
            }
        }
    }

    /// <summary>
    /// Redisplays the stored cash, for example a value set by SetChip, and clears the round's win
    /// label.
    /// </summary>
    public void                 ShowChangeChip()
    {
        if (matchPlayer != null)
        {
            if (Config.currentTable.info.currentMoney == 2)
            {
                txtChip.text = "©^Cfcc530ff" + Config.ConvertAmountToShortText(matchPlayer.cash);
            }
            else if (Config.currentTable.info.currentMoney == 1)
            {
                txtChip.text = "¶^Cfcc530ff" + Config.ConvertAmountToShortText(matchPlayer.cash);
            }
            SetEndFinshed();
        }
    }

    /// <summary>
    /// Shows cash minus cashBalanceMatch: with cash 1000 and cashBalanceMatch 200, the label reads
    /// the short form of 800.
    /// </summary>
    public void                 ShowChangeChip2()
    {
        if (matchPlayer != null)
        {
            
            UnityEngine.Debug.Log("cashbalanceMatch: " + cashBalanceMatch);
            if (Config.currentTable.info.currentMoney == 2)
            {
                txtChip.text = "©^Cfcc530ff" + Config.ConvertAmountToShortText(matchPlayer.cash - cashBalanceMatch);
            }
            else if (Config.currentTable.info.currentMoney == 1)
            {
                txtChip.text = "¶^Cfcc530ff" + Config.ConvertAmountToShortText(matchPlayer.cash - cashBalanceMatch);
            }
        }
    }
    public void                 startEmotion(int spriteID)
    {
        // Only IDs 0 to 23 are accepted. Stopping any running tween and the named coroutine first
        // lets a new emote replace the current one and restart its three-second timer.
        if (spriteID > 23 || spriteID < 0) return;
        Debug.Log("startE");
        //stop tween
        iTween.Stop(emotion.gameObject);//stop all all tween of gameobject
        StopCoroutine("setEmotion");
        StartCoroutine("setEmotion", spriteID);

    }
    /// <summary>
    /// Plays the clip named "emotion" plus the ID, for example "emotion7", and hides the emote
    /// after three seconds.
    /// </summary>
    public IEnumerator           setEmotion(int id)
    {
        Debug.Log("emotion" + id);
        emotion.gameObject.SetActive(true);
        emotion.Play("emotion" + id);
        yield return new WaitForSeconds(3f);
        emotion.gameObject.SetActive(false);
    }
    /// <summary>
    /// Started by name, so StopCoroutine with the same name can cut off a bubble still on screen
    /// before the new one begins.
    /// </summary>
    public void                 startChat(string Chat)
    {
        iTween.Stop(chatLB.gameObject);//stop all all tween of gameobject
        StopCoroutine("setChatText");
        StartCoroutine("setChatText", Chat);
    }
    public IEnumerator          setChatText(string chat)
    {
        // Empty messages show nothing.
        if (chatLB != null && chatText != null && !chat.Equals(string.Empty))
        {
            chatLB.gameObject.SetActive(true);
            chatText.gameObject.SetActive(true);
            // Starts at zero scale so the pop-in below grows it from nothing.
            chatLB.gameObject.transform.localScale = new Vector3(0f, 0f, 1f);
            yield return null;
            Debug.Log("chat:::::::::::" + chat);
            // Bubble width follows the measured text width plus 40 units of padding; the height is
            // kept.
            chatLB.dimensions = new Vector2(Config.GetWidthString(chat, chatText) + 40, chatLB.dimensions.y);
            chatText.text = chat;
            chatText.color = Color.black;
            chatLB.color = Color.white;
            // Runs alongside this coroutine. The two-second wait starts together with the
            // 0.5-second pop-in, so the bubble is fully shown for about 1.5 seconds.
            StartCoroutine(SetScaleAndTransparent(1f, chatLB.gameObject));
            yield return new WaitForSeconds(2f);
            chatLB.gameObject.SetActive(false);
        }
        yield return null;
    }
    /// <summary>
    /// Scales target with an elastic tween over 0.5 seconds while fading every tk2dTextMesh and
    /// tk2dSprite under it from transparent to opaque. At the end it forces alpha to 1, so uneven
    /// frame timing cannot leave anything partly faded.
    /// </summary>
    public IEnumerator          SetScaleAndTransparent(float scale, GameObject target)
    {
        float timeRun = 0.5f;
        iTween.ScaleTo(target, iTween.Hash("x", scale, "y", scale, "time", timeRun, "easeType", iTween.EaseType.easeOutElastic));
        float timeStart = Time.time;
        float a = 0;
        tk2dTextMesh[] com1 = target.GetComponentsInChildren<tk2dTextMesh>();
        tk2dSprite[] com2 = target.GetComponentsInChildren<tk2dSprite>();
        while (Time.time < timeStart + timeRun)
        {
            // Alpha rises by the share of timeRun that passed this frame; at 60 fps each step adds
            // about 0.033, reaching about 1 after 30 frames.
            a += Time.deltaTime / timeRun;
            if (com1 != null)
            {
                for (int i = 0; i < com1.Length; i++)
                {
                    com1[i].color = new Color(com1[i].color.r, com1[i].color.g, com1[i].color.b, a);
                }
            }
            if (com2 != null)
            {
                for (int i = 0; i < com2.Length; i++)
                {
                    com2[i].color = new Color(com2[i].color.r, com2[i].color.g, com2[i].color.b, a);
                }
            }
            yield return null;
        }
        if (com1 != null)
        {
            for (int i = 0; i < com1.Length; i++)
            {
                com1[i].color = new Color(com1[i].color.r, com1[i].color.g, com1[i].color.b, 1f);
            }
        }
        if (com2 != null)
        {
            for (int i = 0; i < com2.Length; i++)
            {
                com2[i].color = new Color(com2[i].color.r, com2[i].color.g, com2[i].color.b, 1f);
            }
        }
        target.transform.localScale = new Vector3(scale, scale, 1);
    }
    public void                 showPopupInfo()
    {
        // Opens the short info popup only for another player's seat. A single popup is reused: if
        // none exists, it is loaded from Resources, parented to the current screen and placed at
        // posPopupInfo; otherwise the existing one is refreshed and moved there.
        if (matchPlayer != null && matchPlayer.user.tid.id != Config.user.tid.id)
        {
            if (ShortInfoPopup.Instance == null) 
            {
                ShortInfoPopup popup = Instantiate(Resources.Load("ShortInfoPopup", typeof(ShortInfoPopup))) as ShortInfoPopup;
                popup.transform.parent = LockScene.currentScreenObject.transform;
                popup.transform.localPosition = posPopupInfo;
                popup.gameObject.SetActive(true);
                popup.show(matchPlayer.user, avatar, matchPlayer.cash);
            }
            else
            {
                ShortInfoPopup.Instance.show(matchPlayer.user, avatar, matchPlayer.cash);
                ShortInfoPopup.Instance.transform.localPosition = posPopupInfo;
            }
        }
    }

    public void                 SetMatchEnd()
    {
        
        // Requires a bound player and goldWin set by SetGoldWin. Sound plays only on the local
        // player's seat: one cue for a gain, another for a loss, none for zero.
        if (Config.user.tid.id == matchPlayer.user.tid.id)
        {
            if (goldWin > 0)
                SoundManager.Instance.veNhat();
            else if (goldWin < 0)
            {
                Debug.Log("THUA" + goldWin);
                SoundManager.Instance.cong();
            }
        }
        SetEffectGoldWin();

        if (matchPlayer.user.id == Config.user.id)
        {
            
            // For example, a cashBeginMatch of 5000 and a goldWin of -300 show the short form of
            // 4700.
            XocDiaScreen.Instance.txtBalance.text = Config.ConvertAmountToShortText(cashBeginMatch + goldWin);
        }
        
    }

    public void                     SetGoldWin(long gold)
    {
        goldWin = gold;
        Debug.Log("SetGoldWin" + goldWin);
    }

    public void                     SetEffectGoldWin()
    {
        // Gains get a "+" prefix and a gold gradient; zero and losses both take the plain white
        // branch with the converted value as is.
        goldLabel.gameObject.SetActive(true);
        if (goldWin > 0)
        {
            goldLabel.text = "+" + Config.ConvertAmountToShortText(goldWin);
            goldLabel.useGradient = true;
            goldLabel.color = new Color(1, 220f / 255f, 82f / 255f, 1);
            goldLabel.color2 = new Color(1, 175f / 255f, 00, 1);
        }
        else
        {
            goldLabel.text = string.Empty + Config.ConvertAmountToShortText(goldWin);
            //mat mau gradient
            goldLabel.useGradient = false;
            goldLabel.color = Color.white;
        }
        
    }
    /// <summary>
    /// Clears goldWin, so a later SetEffectGoldWin without a new SetGoldWin shows zero, and hides
    /// the label.
    /// </summary>
    public void                     SetEndFinshed()
    {
        goldWin = 0;
        goldLabel.gameObject.SetActive(false);
    }
    /// <summary>
    /// Both waiting-marker methods do nothing when waitPlayerText is unassigned.
    /// </summary>
    public void                     waitplayer()
    {
        if (waitPlayerText != null)
        {
            waitPlayerText.gameObject.SetActive(true);
        }
    }
    public void                     resetWaitStatus()
    {
        if (waitPlayerText != null)
        {
            waitPlayerText.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Six per-seat amounts, zeroed whenever a player is bound or the seat resets.
    /// </summary>
    public long[]           myCuoc  = new long[6];
    /// <summary>
    /// Requires a bound player, and does nothing on the local player's own seat. Sends a soloType 1
    /// side bet aimed at this seat's player, then switches the panel to the waiting message. For
    /// example, a slider at 0.6 gives index (int)2.4 = 2, which is 10 times minBet with the default
    /// multipliers. Any slider value below 0.25 gives index 0 and sends nothing.
    /// </summary>
    public void DanhLe()
    {
        if (matchPlayer.user.id != Config.user.id)
        {
            SoundManager.Instance.click();
            int sizeMocCuoc = 4;
            // A slider at 1.0 gives index 4, the last entry of tileMocCanGat.
            int config = (int)(slideBit.Value * sizeMocCuoc);
            if (config == 0)
            {
                return;
            }
            else
            {
                XocDiaDatBienModel datbienModel = new XocDiaDatBienModel();
                datbienModel.idTo = matchPlayer.user.tid.id;
                datbienModel.tidTo = matchPlayer.user.tid;
                datbienModel.tidFrom = Config.user.tid;
                datbienModel.idFrom = Config.user.tid.id;
                datbienModel.soloType = 1;
                datbienModel.amount = tileMocCanGat[config] * XocDiaScreen.table.info.minBet;
                Debug.Log("gui danh le toi : " + matchPlayer.user.name);
                XocDiaScreen.Instance.sendDatBienRequest(datbienModel);
                changeDatbienState(STATE_DATBIEN.WAITING);
            }
        }
    }
    /// <summary>
    /// Same flow as DanhLe, but sends soloType 0.
    /// </summary>
    public void DanhChan()
    {
        if (matchPlayer.user.id != Config.user.id)
        {
            SoundManager.Instance.click();
            int sizeMocCuoc = 4;
            int config = (int)(slideBit.Value * sizeMocCuoc);
            if (config == 0)
            {
                return;
            }
            else
            {
                XocDiaDatBienModel datbienModel = new XocDiaDatBienModel();
                datbienModel.idTo = matchPlayer.user.tid.id;
                datbienModel.tidTo = matchPlayer.user.tid;
                datbienModel.tidFrom = Config.user.tid;
                datbienModel.idFrom = Config.user.tid.id;
                datbienModel.soloType = 0;
                datbienModel.amount = tileMocCanGat[config] * XocDiaScreen.table.info.minBet;
                Debug.Log("gui danh chan toi : " + matchPlayer.user.name);
                XocDiaScreen.Instance.sendDatBienRequest(datbienModel);
                changeDatbienState(STATE_DATBIEN.WAITING);
            }
        }
    }
    //======setup giá trị trạng thái ban được đặt biên nhận được sau 1 vài giây
    public void setupDatbienState()
    {
        // Requires a bound player. Opens the bet controls on other players' seats; the local
        // player's seat stays hidden, and so does every seat when the local player is bossPlayer.
        // changeDatbienState applies the same kind of overrides again.
        if (Config.user.id == matchPlayer.user.id)//bi chinh minh danh nen khong thu hien dat bien
        {
            changeDatbienState(STATE_DATBIEN.NODISPLAY);
        }
        else
        {
            changeDatbienState(STATE_DATBIEN.DATBIEN);
        }
        //neu nha cai chinh la minh
        if (XocDiaScreen.Instance.bossPlayer != null && Config.user.id == XocDiaScreen.Instance.bossPlayer.user.id)
        {
            changeDatbienState(STATE_DATBIEN.NODISPLAY);
        }
    }
    public void changeDatbienState(STATE_DATBIEN newState)
    {
        // Sets which of the frame, the bet controls and the status text are visible. The requested
        // state becomes NODISPLAY when the seat is empty, when it holds the local player, or when
        // the local player sits in bossPlayerObj. ENDTIME hides everything like NODISPLAY but
        // keeps its own state value.
        stateDatbien = newState;
        if (matchPlayer == null)
        {
            stateDatbien = STATE_DATBIEN.NODISPLAY;
        }
        else
        {
            if (matchPlayer.user.id == Config.user.id)
            {
                stateDatbien = STATE_DATBIEN.NODISPLAY;
            }
        }

        //neu nha cai chinh la minh
        if (XocDiaScreen.Instance.bossPlayerObj.matchPlayer != null && XocDiaScreen.Instance.bossPlayerObj.matchPlayer.user.id == Config.user.id)
        {
            stateDatbien = STATE_DATBIEN.NODISPLAY;
        }
        if (stateDatbien == STATE_DATBIEN.NODISPLAY)
        {
            khungDanhbienObj.gameObject.SetActive(false);
            danhbienObj.gameObject.SetActive(false);
            txtStateDanhBien.gameObject.SetActive(false);
        }
        else if (stateDatbien == STATE_DATBIEN.DATBIEN)
        {
            khungDanhbienObj.gameObject.SetActive(true);
            danhbienObj.gameObject.SetActive(true);
            txtStateDanhBien.gameObject.SetActive(false);
            // Refreshes the amount label and snaps the slider each time the controls open.
            ChangeSlide();
        }
        else if (stateDatbien == STATE_DATBIEN.DISACCEPT)
        {
            khungDanhbienObj.gameObject.SetActive(true);
            danhbienObj.gameObject.SetActive(false);
            txtStateDanhBien.gameObject.SetActive(true);
            txtStateDanhBien.text = "^Cff9100ff" + LanguageManager.GetText("xocdia06");
        }
        else if (stateDatbien == STATE_DATBIEN.WAITING)
        {
            khungDanhbienObj.gameObject.SetActive(true);
            danhbienObj.gameObject.SetActive(false);
            txtStateDanhBien.gameObject.SetActive(true);
            txtStateDanhBien.text = "^Cff9100ff" + LanguageManager.GetText("xocdia07");
        }
        else if (stateDatbien == STATE_DATBIEN.ACCEPT)
        {
            khungDanhbienObj.gameObject.SetActive(true);
            danhbienObj.gameObject.SetActive(false);
            txtStateDanhBien.gameObject.SetActive(true);
            // soloType 0 picks one localized label and any other value picks the other, each
            // followed by the amount.
            if (bienModel.soloType == 0)
            {
                txtStateDanhBien.text = "^Cff9100ff" + LanguageManager.GetText("xocdia08") + LanguageManager.GetText("xocdia04") + " \n^Cffffffff" + Config.ConvertAmountToShortText(bienModel.amount);
            }
            else
            {
                txtStateDanhBien.text = "^Cff9100ff" + LanguageManager.GetText("xocdia08") + LanguageManager.GetText("xocdia05") + " \n^Cffffffff" + Config.ConvertAmountToShortText(bienModel.amount);
            }
        }
        else if (stateDatbien == STATE_DATBIEN.RECEIVE)
        {
            khungDanhbienObj.gameObject.SetActive(true);
            danhbienObj.gameObject.SetActive(false);
            txtStateDanhBien.gameObject.SetActive(true);
            txtStateDanhBien.text = "^Cff9100ff" + LanguageManager.GetText("xocdia09");
        }
        else if (stateDatbien == STATE_DATBIEN.ENDTIME)
        {
            khungDanhbienObj.gameObject.SetActive(false);
            danhbienObj.gameObject.SetActive(false);
            txtStateDanhBien.gameObject.SetActive(false);
        }
        else if (stateDatbien == STATE_DATBIEN.RECONNECT)
        {
            khungDanhbienObj.gameObject.SetActive(true);
            danhbienObj.gameObject.SetActive(false);
            txtStateDanhBien.gameObject.SetActive(true);
            txtStateDanhBien.text = "^Cff9100ff" + LanguageManager.GetText("xocdia10");
        }
    }

    /// <summary>
    /// Shows the amount for the slider's current index and snaps the slider to that step: 0.6 gives
    /// index 2, so the label shows 10 times minBet and the slider is set to 0.5.
    /// </summary>
    private void                            ChangeSlide()
    {
        int sizeMocCuoc     = 4;
        int config          = (int)(slideBit.Value * sizeMocCuoc);
        txtAmountDanhBien.text = Config.ConvertAmountToShortText(tileMocCanGat[config] * XocDiaScreen.table.info.minBet);
        StopCoroutine("SetSlide");
        StartCoroutine("SetSlide", ((float)config / (float)sizeMocCuoc));
    }
    /// <summary>
    /// Writes the value one frame later. Because it is started by name, a newer snap replaces a
    /// pending one.
    /// </summary>
    private IEnumerator                                  SetSlide(float value)
    {
        yield return null;
        slideBit.Value = value;
    }

    //========
    public void acceptDatBien(XocDiaDatBienModel bienModel)
    {
        // Stores the bet before the state change, since the ACCEPT branch reads it.
        this.bienModel = bienModel;
        changeDatbienState(STATE_DATBIEN.ACCEPT);
    }
    public void otherAcceptBien(XocDiaDatBienModel bienModel)
    {
        
    }
    public void disAcceptDatBien()
    {
        changeDatbienState(STATE_DATBIEN.DISACCEPT);
    }
}
