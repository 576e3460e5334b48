/*
 * Drives one seat of a card table's UI: it keeps the seated MatchPlayer and User and switches that
 * seat's tk2d labels, sprites, countdown bars and effect objects between an empty seat and an
 * occupied one. A screen fills the seat with SetUserGame, SetUserGameLieng or SetPlayerGame, then
 * drives it during play (setState, SetRemainingCards, setBalanceWithEffect, chat and emotion
 * coroutines) and at the end (SetMatchWin, the SetMatchEnd variants, setGold and setGoldBinh). The
 * gold methods share goldLabel and the coroutine started by name as "SetDisableGold", which each
 * setGold call stops so an older timer cannot hide a newer value. Most methods read player or
 * user, so one of the Set*Game methods must have run first, and Reset puts every piece back to the
 * empty-seat look.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using tofu.god.model;

/// <summary>
/// Unity component for one seat; every public object reference is assigned in the Inspector, and
/// many methods use them without null checks, so a seat prefab must wire at least the ones those
/// methods touch.
/// </summary>
public class MatchPlayerGame : MonoBehaviour
{
	/// <summary>
	/// Seat states: setState shows a sprite for each of these, and SetUserGameLieng picks which
	/// cash value to show from them.
	/// </summary>
	public const int DANG_CHOI = -1;
	public const int DANG_XEP = 0;
	public const int XEP_XONG = 1;

	/// <summary>
	/// Hand and result ids 2 to 26; setState maps each to a sprite name. BAT_SAP_LANG (23) is also
	/// the upper limit startEmotion accepts, and BA_CAI_THUNG (18) is the per-character width
	/// factor in SetTo.
	/// </summary>
	public const int MAU_THAU = 2;
	public const int DOI = 3;
	public const int THU = 4;
	public const int SAM_CHI = 5;
	public const int SANH = 6;
	public const int THUNG = 7;
	public const int CU_LU = 8;
	public const int TUQUY = 9;
	public const int THUNG_PHA_SANH = 10;
	public const int SAM_CHI_CUOI = 11;
	public const int CU_LU_CHI2 = 12;
	public const int TU_QUY_CHI_2 = 13;
	public const int THUNG_PHA_SANH_CHI_2 = 14;
    public const int SANH_RONG = 15;
    public const int MUOI_BA_CAY_DONG_MAU = 16;
    public const int MUOI_HAI_CAY_DONG_MAU = 17;
    public const int BA_CAI_THUNG = 18;
    public const int BA_CAI_SANH = 19;
    public const int LUC_PHE_BON = 20;
    public const int BINH_LUNG = 21;
    public const int SAP_BA_CHI = 22;
    public const int BAT_SAP_LANG = 23;
    public const int THUNG_PHA_SANH_THUONG = 24;
    public const int THUNG_PHA_SANH_HA = 25;
    public const int RONG_CUON = 26;

    public MatchPlayer player = null;
    public User user = null;
    public tk2dTextMesh nameLabel;
    public tk2dTextMesh cashLabel;
    /// <summary>
    /// Card lists held per seat; this class only clears them in Reset, so the screens that fill
    /// them rely on Reset to empty them between matches.
    /// </summary>
    public List<CardGame> listCardGameInMyHand = new List<CardGame>();
    public List<CardGame> listCardGameCast = new List<CardGame>();
    public List<CardGame> listCardTakeScore = new List<CardGame>();
    public List<List<CardGame>> listPhom = new List<List<CardGame>>();
    public GameObject groupCoNguoiNgoi;
    public GameObject buttonMoiChoi;

	/// <summary>
	/// Count shown by remainingCardsLabel; it is only updated while that label exists.
	/// </summary>
	public int remainingCards = 0;
	public tk2dTextMesh remainingCardsLabel = null;

	public tk2dTextMesh goldLabel;
	public float goldMove = -70;

	public EnergyBar countDownSprite;
    public EnergyBar countDownSprite1;
	public GameObject boluotEffect;
    public GameObject xamEffect;

	public tk2dSprite stateText;
    public tk2dSpriteAnimator emotion;
    public tk2dTextMesh chatText;
    public tk2dSlicedSprite chatLB;
	public GameObject nhatSprite;
	public GameObject nhiSprite;
	public GameObject baSprite;
	public GameObject betSprite;
	public GameObject toiTrangSprite;
	public GameObject denLangSprite;
	public GameObject congSprite;
    public GameObject thoi2Sprite;
    public GameObject baoXamThatBaiSprite;
    public GameObject giuChanThanhCongSprite;
    public GameObject baoXamThanhCongSprite;
    /// <summary>
    /// Multiplier in the state-sprite x position: x = centerStateAnchor.x - stateAlignment * width
    /// / 2, so 0 centres the sprite on the anchor.
    /// </summary>
    public int stateAlignment;

    /// <summary>
    /// Point that resizeTextState and setStateWithAligment place the state sprite relative to.
    /// </summary>
    public Vector3 centerStateAnchor = Vector3.zero;
    public Vector3 posPopupInfo = new Vector3(0, 0, 0);

    /// <summary>
    /// Set to true by SetMatchWin and each SetMatchEnd variant, and back to false only by Reset.
    /// </summary>
    public bool isOder = false;

    public GameObject vipIcon;
    public GameObject vipIcon1;
    public GameObject vipIcon2;
	public GameObject homeIcon;
	
	public AvatarPlayer avatarPlayer;

    public tk2dSprite spriteWin;
    public float maxWidthSprite;

    public GameObject moiNhanh;

    public tk2dSprite waitPlayerText;

    public GameObject waitNextMatchEffect;


    public tk2dSlicedSprite toSprite;
    public tk2dTextMesh toLabel;
    /// <summary>
    /// Running total shown in toLabel; SetTo adds to it and Reset zeroes it.
    /// </summary>
    public long tienTo = 0L;

    public Renderer avatarGame;
	
	public GameObject anhSprite;
	public GameObject liengSprite;
	public GameObject sapSprite;
	
	public tk2dSprite mom;
	public tk2dSprite u;
	public tk2dSprite utron;
	public tk2dSprite ukhan;
	public tk2dSprite uden;
	public tk2dSprite tai;
	
	/// <summary>
	/// Saved start position of goldLabel for the Lieng layout; Vector3.zero marks that nothing is
	/// saved, which setGoldLieng1 and setGoldLieng2 both test.
	/// </summary>
	Vector3 posStartGoldLieng;
	
	void Start ()
	{
	}

    /// <summary>
    /// Uniform scale setStateWithAligment applies to the state sprite when isScale is true.
    /// </summary>
    public float fixedScaleRatio;
	
	
	void Update()
	{
	}

	/// <summary>
	/// Fills the seat from _player, or shows the invite button when it is null; the null path
	/// returns before user is touched, so user keeps its previous value until Reset.
	/// </summary>
	public void SetUserGame(MatchPlayer _player)
	{
		player = _player;

        if (player == null)
        {
            
            groupCoNguoiNgoi.SetActive(false);
            buttonMoiChoi.SetActive(true);
            return;
        }
        // Wraps player.user in a new User, so later reads of user go through this object rather
        // than the player field.
        user = new User(player.user);
        groupCoNguoiNgoi.SetActive(true);
        buttonMoiChoi.SetActive(false);
        
        nameLabel.text = player.user.name;
        // Cash text is written only for currentMoney 1 or 2, each with its own prefix; any other
        // value leaves the previous text.
        if (Config.currentTable.info.currentMoney == 2)
        {
            cashLabel.text = "©^Cfcc530ff" + Config.ConvertAmountToShortText(player.cash);
        }
        else if (Config.currentTable.info.currentMoney == 1)
        {
            cashLabel.text = "¶^Cfcc530ff" + Config.ConvertAmountToShortText(player.cash);
        }
        
        UpdateAvatar();
        Config.SetVipIcon(user, vipIcon.GetComponent<tk2dSprite>());
        // vipIcon1 appears only when countDownSprite1 is empty, which is read before the greying
        // step below sets it to 1 in this same call.
        if (vipIcon.activeSelf)
        {
            if (countDownSprite1.ValueF == 0)
            {
                vipIcon1.SetActive(true);
            }
            vipIcon2.SetActive(true);
        }

        // && binds tighter than ||, so this is (Tien Len screen open, player state -1, table state
        // 1) or the same test on the Ta La screen.
        if (TienLenBaseScreen.Instance != null && player.state == -1 && TienLenBaseScreen.table.state == 1 || TaLaScreen.Instance != null && player.state == -1 && TaLaScreen.table.state == 1)
        {
            waitNextMatchEffect.SetActive(true);
            // Only other players are greyed: countdown bar full with a black burn effect, and
            // every text and sprite under the seat tinted to two thirds grey. The local player
            // sees only waitNextMatchEffect.
            if (user.id != Config.user.id)
            {
                countDownSprite1.ValueF = 1f;
                EnergyBarBase countDownSprite1NGBB = countDownSprite1.GetComponent<EnergyBarBase>();
                countDownSprite1NGBB.effectBurn = true;
                countDownSprite1NGBB.effectBurnTextureBarColor = Color.black;
                tk2dTextMesh[] list = groupCoNguoiNgoi.GetComponentsInChildren<tk2dTextMesh>();
                foreach (tk2dTextMesh item in list)
                {
                    item.color = new Color(0.66666666666666666666666666666667f, 0.66666666666666666666666666666667f, 0.66666666666666666666666666666667f, 1);
                }
                tk2dSprite[] list1 = groupCoNguoiNgoi.GetComponentsInChildren<tk2dSprite>();
                foreach (tk2dSprite item in list1)
                {
                    item.color = new Color(0.66666666666666666666666666666667f, 0.66666666666666666666666666666667f, 0.66666666666666666666666666666667f, 1);
                }
            }
        }

        // Rejoining a finished Tien Len table re-shows the rank badge from player.rank; rank 0
        // means none is shown.
        if (TienLenBaseScreen.Instance != null && player.rank != 0 && TienLenBaseScreen.table.state == 1)
        {
            SetMatchWin(player.rank);
        }
	}

    /// <summary>
    /// Lieng version of SetUserGame: no Ta La test and no rank badge, and the cash shown depends on
    /// the seat state.
    /// </summary>
    public void SetUserGameLieng(MatchPlayer _player)
    {
      
        player = _player;

        if (player == null)
        {

            groupCoNguoiNgoi.SetActive(false);
            buttonMoiChoi.SetActive(true);
            return;
        }
        user = new User(player.user);
        
        groupCoNguoiNgoi.SetActive(true);
        buttonMoiChoi.SetActive(false);

        nameLabel.text = player.user.name;
        if (Config.currentTable.info.currentMoney == 2)
        {
            // State DANG_XEP shows currentCash, DANG_CHOI and XEP_XONG show cash, and any other
            // state leaves cashLabel unchanged.
            if (player.state == DANG_XEP)
            {

                cashLabel.text = "©^Cfcc530ff" + Config.ConvertAmountToShortText(player.currentCash);
            }
            else if (player.state == DANG_CHOI || player.state == XEP_XONG)
            {

                cashLabel.text = "©^Cfcc530ff" + Config.ConvertAmountToShortText(player.cash);
            }
        }
        else if (Config.currentTable.info.currentMoney == 1)
        {
            if (player.state == DANG_XEP)
            {

                cashLabel.text = "¶^Cfcc530ff" + Config.ConvertAmountToShortText(player.currentCash);
            }
            else if (player.state == DANG_CHOI || player.state == XEP_XONG)
            {

                cashLabel.text = "¶^Cfcc530ff" + Config.ConvertAmountToShortText(player.cash);
            }
        }

        UpdateAvatar();
        Config.SetVipIcon(user, vipIcon.GetComponent<tk2dSprite>());
        if (vipIcon.activeSelf)
        {
            if (countDownSprite1.ValueF == 0)
            {
                vipIcon1.SetActive(true);
            }
            vipIcon2.SetActive(true);
        }

        // Same greying as SetUserGame, but keyed on the Lieng screen and state DANG_CHOI.
        if (LiengScreen.Instance != null && player.state == DANG_CHOI && LiengScreen.table.state == 1)
        {
            waitNextMatchEffect.SetActive(true);
            if (user.id != Config.user.id)
            {
                countDownSprite1.ValueF = 1f;
                EnergyBarBase countDownSprite1NGBB = countDownSprite1.GetComponent<EnergyBarBase>();
                countDownSprite1NGBB.effectBurn = true;
                countDownSprite1NGBB.effectBurnTextureBarColor = Color.black;
                tk2dTextMesh[] list = groupCoNguoiNgoi.GetComponentsInChildren<tk2dTextMesh>();
                foreach (tk2dTextMesh item in list)
                {
                    item.color = new Color(0.66666666666666666666666666666667f, 0.66666666666666666666666666666667f, 0.66666666666666666666666666666667f, 1);
                }
                tk2dSprite[] list1 = groupCoNguoiNgoi.GetComponentsInChildren<tk2dSprite>();
                foreach (tk2dSprite item in list1)
                {
                    item.color = new Color(0.66666666666666666666666666666667f, 0.66666666666666666666666666666667f, 0.66666666666666666666666666666667f, 1);
                }
            }
        }
    }
	
	/// <summary>
	/// Variant for seats drawn through AvatarPlayer: only the avatar object and the moiNhanh invite
	/// object are toggled, and AvatarPlayer shows the rest.
	/// </summary>
	public void SetPlayerGame(MatchPlayer _player)
	{
		player = _player;
		
			
        if (player == null)
        {
			avatarPlayer.gameObject.SetActive(false);
			if(moiNhanh!=null)
			{
				moiNhanh.gameObject.SetActive(true);
			}

            return;
        }
		
		avatarPlayer.gameObject.SetActive(true);
		if(moiNhanh!=null)
		{
			moiNhanh.gameObject.SetActive(false);
		}
		
		// Unlike SetUserGame this keeps a reference to player.user instead of wrapping it in a new
		// User.
		user = player.user;
		avatarPlayer.setPlayer(_player);
		
	}

    /// <summary>
    /// Hides every rank badge and effect first, so only one badge (rank 1 to 4) is left showing.
    /// Any other value shows none.
    /// </summary>
    public void SetMatchWin(int userOder)
    {
        isOder = true;
        if (remainingCardsLabel != null)
        {
            remainingCardsLabel.gameObject.SetActive(false);
        }
        nhatSprite.gameObject.SetActive(false);
        nhiSprite.gameObject.SetActive(false);
        baSprite.gameObject.SetActive(false);
        betSprite.gameObject.SetActive(false);
        boluotEffect.SetActive(false);
        xamEffect.SetActive(false);


        if (userOder == 1)
        {
            // The first-place sound plays only on the local player's own seat.
            if (Config.user.id == user.id)
            {
                SoundManager.Instance.veNhat();
            }
            nhatSprite.gameObject.SetActive(true);
        }
        else if (userOder == 2)
        {
            nhiSprite.gameObject.SetActive(true);
        }
        else if (userOder == 3)
        {
            baSprite.gameObject.SetActive(true);
        }
        else if (userOder == 4)
        {
            betSprite.gameObject.SetActive(true);
        }
    }

	/// <summary>
	/// End-of-match display: a rank badge, the gold change, and at most one result sprite chosen by
	/// type. Badges from earlier calls are not hidden here.
	/// </summary>
	public void SetMatchEnd(int rank, long gold, int type)
	{
        isOder = true;
        boluotEffect.SetActive(false);
        xamEffect.SetActive(false);
        if (remainingCardsLabel != null)
        {
            remainingCardsLabel.gameObject.SetActive(false);
        }
        if (rank == 1)
        {
            // Checking that the badge is not yet active stops a repeated call for the same seat
            // from replaying the sound.
            if (!nhatSprite.gameObject.activeSelf && Config.user.id == user.id)
            {
                SoundManager.Instance.veNhat();
            }
            nhatSprite.gameObject.SetActive(true);
        }
        else if (rank == 2)
        {
            nhiSprite.gameObject.SetActive(true);
        }
        else if (rank == 3)
        {
            baSprite.gameObject.SetActive(true);
        }
        else if (rank == 4)
        {
            betSprite.gameObject.SetActive(true);
        }
        setGold(gold);


        if (type == 2)
        {
            if (Config.user.id == user.id)
            {
                SoundManager.Instance.cong();
            }
            congSprite.gameObject.SetActive(true);
        }
        else if (type == 1)
        {
            toiTrangSprite.SetActive(true);
        }
        else if (type == 3)
        {
            if (Config.user.id == user.id)
            {
                SoundManager.Instance.cong();
            }
            thoi2Sprite.gameObject.SetActive(true);
        }
        else if (type == 4)
        {
            if (Config.user.id == user.id)
            {
                SoundManager.Instance.cong();
            }
            denLangSprite.SetActive(true);
        }
        else if (type == 101 || (type == 6 && TienLenBaseScreen.table.baoXamID == user.id))
        {
            if (Config.user.id == user.id)
            {
                SoundManager.Instance.cong();
            }
            baoXamThatBaiSprite.SetActive(true);
            // The failure sprite replaces the fourth-place badge, and the two success sprites
            // below replace the first-place one.
            betSprite.gameObject.SetActive(false);
        }
        else if (type == 100 || (type == 5 && TienLenBaseScreen.table.baoXamID != user.id))
        {
            giuChanThanhCongSprite.SetActive(true);
            nhatSprite.gameObject.SetActive(false);
        }
        else if (type == 102 || (type == 5 && TienLenBaseScreen.table.baoXamID == user.id))
        {
            baoXamThanhCongSprite.SetActive(true);
            nhatSprite.gameObject.SetActive(false);
        }
	}

    /// <summary>
    /// Tien Len end display: types 1 to 5 show one special sprite and no rank badge, and only type
    /// 0 shows a badge from rank. tai is hidden first in every case.
    /// </summary>
    public void SetMatchEndTL(int rank, long gold, int type)
    {
        isOder = true;
		tai.gameObject.SetActive(false);
        boluotEffect.SetActive(false);
        xamEffect.SetActive(false);
        if (remainingCardsLabel != null)
        {
            remainingCardsLabel.gameObject.SetActive(false);
        }
		
		if (type == 4)
		{
			 if (Config.user.id == user.id)
            {
                SoundManager.Instance.cong();
            }
            mom.gameObject.SetActive(true);
		}
		else if (type == 1)
		{
			u.gameObject.SetActive(true);
		}
		else if (type == 3)
		{
			ukhan.gameObject.SetActive(true);
		}
		else if (type == 2)
		{
			utron.gameObject.SetActive(true);
		}
		else if (type == 5)
		{
			uden.gameObject.SetActive(true);
		}
		else if (type == 0)
		{
			 if (rank == 1)
				{
					nhatSprite.gameObject.SetActive(true);
				}
				else if (rank == 2)
				{
					nhiSprite.gameObject.SetActive(true);
				}
				else if (rank == 3)
				{
					baSprite.gameObject.SetActive(true);
				}
				else if (rank == 4)
				{
					betSprite.gameObject.SetActive(true);
				}
		}
		
		setGold(gold);
    }



    /// <summary>
    /// Shows a gold change: "+" and a two-colour gradient for amounts above zero, and plain white
    /// text with no "+" for zero or less.
    /// </summary>
    public void setGold(long gold)
    {
        // Stopping by name only reaches the coroutine started with the same string in DisableGold;
        // this cancels a pending hide so it cannot hide the value set now.
        StopCoroutine("SetDisableGold");
        // Turning the object off and on restarts it even if it was already showing.
        goldLabel.gameObject.SetActive(false);
        goldLabel.gameObject.SetActive(true);
        if (gold > 0)
        {
            goldLabel.text = "+" + Config.ConvertAmountToShortText(gold);
            goldLabel.useGradient = true;
            goldLabel.color = new Color(1f, 86.27451f / 100, 32.15686f / 100, 1);
            goldLabel.color2 = new Color(1f, 68.62745f / 100, 0, 1);
        }
        else
        {
            goldLabel.text = "" + Config.ConvertAmountToShortText(gold);
            goldLabel.useGradient = false;
            goldLabel.color = Color.white;
        }
    }
	
	/// <summary>
	/// Does the same as setGold(long); delay is not read.
	/// </summary>
	public void setGold(long gold, float delay)
    {
        StopCoroutine("SetDisableGold");
        goldLabel.gameObject.SetActive(false);
        goldLabel.gameObject.SetActive(true);
        if (gold > 0)
        {
            goldLabel.text = "+" + Config.ConvertAmountToShortText(gold);
            goldLabel.useGradient = true;
            goldLabel.color = new Color(1f, 86.27451f / 100, 32.15686f / 100, 1);
            goldLabel.color2 = new Color(1f, 68.62745f / 100, 0, 1);
        }
        else
        {
            goldLabel.text = "" + Config.ConvertAmountToShortText(gold);
            goldLabel.useGradient = false;
            goldLabel.color = Color.white;
        }
    }
	
	/// <summary>
	/// Moves goldLabel to local y 0 and pushes its first child by the old y so the child stays
	/// where it was. Example: label y -40 and child y 10 become label y 0 and child y -30. The
	/// start position is saved only once, and on a second call the old y is already 0, so the child
	/// does not move again.
	/// </summary>
	public void setGoldLieng1(long gold)
    {
		if(posStartGoldLieng==Vector3.zero)
		{
			posStartGoldLieng = goldLabel.transform.localPosition;	
		}
		Vector3 vtemp = goldLabel.transform.localPosition;
		goldLabel.transform.localPosition = new Vector3(vtemp.x,0,vtemp.z);
		
		Transform trans = goldLabel.transform.GetChild(0);
		Vector3 _vtemp = trans.localPosition;
		trans.localPosition = new Vector3( _vtemp.x, _vtemp.y + vtemp.y, _vtemp.z);
        
		setGold(gold);
    }
	
	/// <summary>
	/// Undoes setGoldLieng1: the label goes back to the saved position, the child moves back by
	/// that y (-30 - (-40) = 10 in the example above), and the saved value is cleared. With nothing
	/// saved it only sets the gold text.
	/// </summary>
	public void setGoldLieng2(long gold)
    {
		if(posStartGoldLieng!=Vector3.zero)
		{
			goldLabel.transform.localPosition = posStartGoldLieng;
			
			Transform trans = goldLabel.transform.GetChild(0);
			Vector3 _vtemp = trans.localPosition;
			trans.localPosition = new Vector3( _vtemp.x, _vtemp.y - posStartGoldLieng.y, _vtemp.z);
			
			posStartGoldLieng = Vector3.zero;
        	
		}
		setGold(gold);
    }

    /// <summary>
    /// Lieng end display: rank 1 or 4 shows a badge, types 1 to 3 replace it with their own sprite,
    /// and the gold label always goes back to its normal position through setGoldLieng2.
    /// </summary>
    public void SetMatchEndLieng(int rank, long gold, int type)
    {
        isOder = true;
        boluotEffect.SetActive(false);
        xamEffect.SetActive(false);
        if (remainingCardsLabel != null)
        {
            remainingCardsLabel.gameObject.SetActive(false);
        }
        if (rank == 1)
        {
            if (!nhatSprite.gameObject.activeSelf && Config.user.id == user.id)
            {
                SoundManager.Instance.veNhat();
            }
            nhatSprite.gameObject.SetActive(true);
        }
        else if (rank == 4)
        {
            betSprite.gameObject.SetActive(true);
        }
		
		if( type == 1)
		{
		 nhatSprite.gameObject.SetActive(false);
		betSprite.gameObject.SetActive(false);
			anhSprite.SetActive(true);
		}
		else if( type == 2)
		{
		nhatSprite.gameObject.SetActive(false);
		betSprite.gameObject.SetActive(false);
			liengSprite.SetActive(true);
		}
		else if(type == 3)
		{
		nhatSprite.gameObject.SetActive(false);
		betSprite.gameObject.SetActive(false);
			sapSprite.SetActive(true);
		}
		setGoldLieng2(gold);
    }

    /// <summary>
    /// Started by name so that setGold can stop it with StopCoroutine("SetDisableGold").
    /// </summary>
    public void DisableGold(float delay)
    {
        StartCoroutine("SetDisableGold", delay);
    }

    /// <summary>
    /// Hides the gold label delay + 2 seconds later, e.g. 3 s after DisableGold(1). On the Ta La
    /// screen it also sets that screen's two flags when it fires.
    /// </summary>
    public IEnumerator SetDisableGold(float delay)
    {
        yield return new WaitForSeconds(delay + 2.0f);
        StopCoroutine("TweenGold");
        goldLabel.gameObject.SetActive(false);
        if (TaLaScreen.Instance != null)
        {
            TaLaScreen.Instance.isShowMatchStealFinish = true;
            TaLaScreen.Instance.showMS = false;
        }
    }

    IEnumerator TweenGoldBinh(float delay)
    {
        yield return null;
    }

    /// <summary>
    /// Mau Binh result display. tempType is folded to -1, 0 or 1, except 10000, which goes to the
    /// default branch. Example: 7 becomes 1 and shows the "thang1" sprite with a "+" amount. The
    /// label sits at y -14 beside the win sprite, or at y -3 when there is no sprite.
    /// </summary>
    public void setGoldBinh(long gold, float delay, int tempType)
    {
        int type = tempType;
        if (type != 10000)
        {
            if (type > 0)
            {
                type = 1;
            }
            else if (type < 0)
            {
                type = -1;
            }
        }
       
        // The parent is turned on too, because turnOffGoldBinh hides that parent and not the
        // label.
        goldLabel.transform.parent.gameObject.SetActive(true);
        goldLabel.gameObject.SetActive(true);
        Vector3 vt = goldLabel.transform.localPosition;
        switch (type)
        {
            case 0:
                spriteWin.gameObject.SetActive(true);
                spriteWin.SetSprite("hoa");
                goldLabel.transform.localPosition = new Vector3(vt.x, -14, vt.z);
                goldLabel.color = new Color(1f, 86.27451f / 100, 32.15686f / 100, 1);
                if (gold > 0)
                {
                    goldLabel.text = "+" + Config.ConvertAmountToShortText(gold);
                }
                else
                {
                    goldLabel.text = "" + gold;
                }
                break;
            case 1:
                spriteWin.gameObject.SetActive(true);
                spriteWin.SetSprite("thang1");
                goldLabel.transform.localPosition = new Vector3(vt.x, -14, vt.z);
                goldLabel.color = new Color(1f, 86.27451f / 100, 32.15686f / 100, 1);
                goldLabel.text = "+" + Config.ConvertAmountToShortText(gold);
                break;
            case -1:
                spriteWin.gameObject.SetActive(true);
                spriteWin.SetSprite("thua");
                goldLabel.transform.localPosition = new Vector3(vt.x, -14, vt.z);
                goldLabel.color = Color.white;
                if (gold == 0)
                {
                    goldLabel.text = "-" + gold;
                }
                else
                {
                    goldLabel.text = "" + Config.ConvertAmountToShortText(gold);
                }
                break;

            default:
                spriteWin.gameObject.SetActive(false);
                goldLabel.transform.localPosition = new Vector3(vt.x, -3, vt.z);
                if (gold > 0)
                {
                    goldLabel.color = new Color(1f, 86.27451f / 100, 32.15686f / 100, 1);
                    goldLabel.text = "+" + Config.ConvertAmountToShortText(gold);
                }
                else if (gold < 0)
                {
                    goldLabel.text = "" + Config.ConvertAmountToShortText(gold);
                    goldLabel.color = Color.white;
                }
                else if (gold == 0)
                {
                    goldLabel.color = new Color(1f, 86.27451f / 100, 32.15686f / 100, 1);
                    goldLabel.text = "" + Config.ConvertAmountToShortText(gold);
                }
                break;
        }
        // On the local seat, the cong sound plays only when the visible state sprite is
        // "Binh_lung" or "sap-3-chi", so setState must run before this for the sound to play.
        if (Config.user.id == user.id)
        {
            if (stateText.gameObject.activeSelf)
            {
                if (stateText.spriteId == stateText.GetSpriteIdByName("Binh_lung") ||
                    stateText.spriteId == stateText.GetSpriteIdByName("sap-3-chi"))
                {
                    SoundManager.Instance.cong();
                }
            }
        }
    }

    public void turnOffGoldBinh()
    {
        goldLabel.transform.parent.gameObject.SetActive(false);
    }

	/// <summary>
	/// Does nothing, not even storing the count, when the seat has no remaining-cards label.
	/// </summary>
	public void SetRemainingCards(int _remainingCards)
	{
        if (remainingCardsLabel != null)
        {
            remainingCardsLabel.gameObject.SetActive(true);
            remainingCards = _remainingCards;
            remainingCardsLabel.text = remainingCards + "";
        }
	}
	
	/// <summary>
	/// Returns the seat to empty: clears player and user, hides every badge, label and effect,
	/// shows the invite button, removes the grey tint, and empties the card lists. Most steps check
	/// for null, so seats with fewer objects wired can still use it.
	/// </summary>
	public void Reset()
    {
        player = null;
        user = null;

        // The state sprite is hidden only on the Mau Binh screen, so on other screens it stays as
        // it was.
        if (LockScene.currentScreen.Equals("MauBinhScreen"))
        {
            stateText.gameObject.SetActive(false);
        }

        if (waitNextMatchEffect != null)
        {
            waitNextMatchEffect.SetActive(false);
        }

        if (toSprite != null)
        {
            tienTo = 0L;
            toLabel.text = "";
            // Resets the pill to its 60-wide base size, the same minimum that SetTo uses.
            toSprite.dimensions = new Vector2(60, 39.13219f);
            toSprite.transform.parent.gameObject.SetActive(false);
        }

        if (groupCoNguoiNgoi != null)
        {
            tk2dTextMesh[] list = groupCoNguoiNgoi.GetComponentsInChildren<tk2dTextMesh>();
            foreach (tk2dTextMesh item in list)
            {
                item.color = Color.white;
            }
            tk2dSprite[] list1 = groupCoNguoiNgoi.GetComponentsInChildren<tk2dSprite>();
            foreach (tk2dSprite item in list1)
            {
                item.color = Color.white;
            }
        }

        if (boluotEffect != null)
        {
            boluotEffect.SetActive(false);
        }

        if (nameLabel != null)
        {
            nameLabel.text = "";
        }

        if (cashLabel != null)
        {
            cashLabel.text = "";
        }
        remainingCards = 0;
        if (avatarPlayer != null)
        {
            avatarPlayer.gameObject.SetActive(false);
        }
        if (moiNhanh != null)
        {
            moiNhanh.gameObject.SetActive(false);
        }
        if (avatarGame != null)
        {
            avatarGame.gameObject.SetActive(false);
        }
        if (vipIcon != null)
        {
            vipIcon.SetActive(false);
        }
        if (homeIcon != null)
        {
            homeIcon.SetActive(false);
        }
        if (remainingCardsLabel != null)
        {
            remainingCardsLabel.gameObject.SetActive(false);
            remainingCardsLabel.text = "";
        }
        if (groupCoNguoiNgoi != null)
        {
            groupCoNguoiNgoi.SetActive(false);
        }
        if (buttonMoiChoi != null)
        {
            buttonMoiChoi.SetActive(true);
        }
        if (nhatSprite != null)
        {
            nhatSprite.gameObject.SetActive(false);
        }
        if (nhiSprite != null)
        {
            nhiSprite.gameObject.SetActive(false);
        }
        if (baSprite != null)
        {
            baSprite.gameObject.SetActive(false);
        }
        if (betSprite != null)
        {
            betSprite.gameObject.SetActive(false);
        }
        if (toiTrangSprite != null)
        {
            toiTrangSprite.SetActive(false);
        }
        if (denLangSprite != null)
        {
            denLangSprite.SetActive(false);
        }
        if (congSprite != null)
        {
            congSprite.SetActive(false);
        }
        if (thoi2Sprite != null)
        {
            thoi2Sprite.SetActive(false);
        }
        if (baoXamThatBaiSprite != null)
        {
            baoXamThatBaiSprite.SetActive(false);
        }
        if (giuChanThanhCongSprite != null)
        {
            giuChanThanhCongSprite.SetActive(false);
        }
        if (baoXamThanhCongSprite != null)
        {
            baoXamThanhCongSprite.SetActive(false);
        }
		if (anhSprite != null)
        {
            anhSprite.SetActive(false);
        }
		if (liengSprite != null)
        {
            liengSprite.SetActive(false);
        }
		if (sapSprite != null)
        {
            sapSprite.SetActive(false);
        }
        if (goldLabel != null)
        {
            goldLabel.text = "";
            goldLabel.gameObject.SetActive(false);
        }
        if (countDownSprite != null)
        {
            countDownSprite.ValueF = 0;
        }
        if (countDownSprite1 != null)
        {
            countDownSprite1.ValueF = 0;
            EnergyBarBase colorNG = countDownSprite1.GetComponent<EnergyBarBase>();
            colorNG.effectBurn = false;
        }
        if (xamEffect != null)
        {
            xamEffect.SetActive(false);
        }
		if (mom != null)
        {
            mom.gameObject.SetActive(false);
        }
		if (u != null)
        {
            u.gameObject.SetActive(false);
        }
		if (uden != null)
        {
            uden.gameObject.SetActive(false);
        }
		if (ukhan != null)
        {
            ukhan.gameObject.SetActive(false);
        }
		if (utron != null)
        {
            utron.gameObject.SetActive(false);
        }
        // resetBlur also zeroes countDownSprite1 and turns off its burn effect; vipIcon1 and
        // vipIcon2 are not changed here.
        resetBlur();
        
        isOder = false;
        listCardGameCast.Clear();
        listCardGameInMyHand.Clear();
        listCardTakeScore.Clear();
        listPhom.Clear();
    }

    public void resetWaitStatus()
    {
        if (waitPlayerText != null)
        {
            waitPlayerText.gameObject.SetActive(false);
        }
    }

	/// <summary>
	/// Hides only the end-of-match badges and the gold label and keeps the player seated; the first
	/// eleven objects are used without null checks, unlike in Reset.
	/// </summary>
	public void DisableEnding()
    {
        nhatSprite.gameObject.SetActive(false);
        nhiSprite.gameObject.SetActive(false);
        baSprite.gameObject.SetActive(false);
        betSprite.gameObject.SetActive(false);
        toiTrangSprite.SetActive(false);
        denLangSprite.SetActive(false);
        congSprite.SetActive(false);
        thoi2Sprite.SetActive(false);
        baoXamThatBaiSprite.SetActive(false);
        giuChanThanhCongSprite.SetActive(false);
        baoXamThanhCongSprite.SetActive(false);
		if (anhSprite != null)
        {
            anhSprite.SetActive(false);
        }
		if (liengSprite != null)
        {
            liengSprite.SetActive(false);
        }
		if (sapSprite != null)
        {
            sapSprite.SetActive(false);
        }
        goldLabel.text = "";
        goldLabel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Activates the state sprite at scale 1 and picks its image from the ids above. An id with no
    /// case still shows the sprite with whatever image it last had.
    /// </summary>
    public void setState(int state)
    {
        if (stateText == null)
        {
            return;
        }
        stateText.scale = new Vector3(1f, 1f, 1f);
        stateText.gameObject.SetActive(true);

        switch (state)
        {
            case DANG_CHOI: { stateText.SetSprite("dang_choi"); break; }
            case DANG_XEP: { stateText.SetSprite("dangXep"); break; }
            case XEP_XONG: { stateText.SetSprite("xepXong"); break; }
            case MAU_THAU: { stateText.SetSprite("mau_thau"); break; }
            case DOI: { stateText.SetSprite("doi"); break; }
            case THU: { stateText.SetSprite("thu"); break; }
            case SAM_CHI: { stateText.SetSprite("sam_chi"); break; }
            case SANH: { stateText.SetSprite("sanh"); break; }
            case THUNG: { stateText.SetSprite("thung"); break; }
            case CU_LU: { stateText.SetSprite("cu_lu"); break; }
            case TUQUY: { stateText.SetSprite("tu_quy"); break; }
            case THUNG_PHA_SANH: { stateText.SetSprite("thung_pha_sanh"); break; }
            case THUNG_PHA_SANH_THUONG: { stateText.SetSprite("thung_pha_sanh_thuong"); break; }
            case THUNG_PHA_SANH_HA: { stateText.SetSprite("thung_pha_sanh_ha"); break; }
            case SAM_CHI_CUOI: { stateText.SetSprite("sam_chi_cuoi"); break; }
            case CU_LU_CHI2: { stateText.SetSprite("cu_lu_chi_2"); break; }
            case TU_QUY_CHI_2: { stateText.SetSprite("tu_quy_chi_2"); break; }
            case THUNG_PHA_SANH_CHI_2: { stateText.SetSprite("thung_pha_sanh_chi_2"); break; }
            case SANH_RONG: { stateText.SetSprite("sanh-rong"); break; }
            case RONG_CUON: { stateText.SetSprite("rong-cuon"); break; }
            case MUOI_BA_CAY_DONG_MAU: { stateText.SetSprite("13-cay-dong-mau"); break; }
            case MUOI_HAI_CAY_DONG_MAU: { stateText.SetSprite("12-cay-dong-mau"); break; }
            case BA_CAI_THUNG: { stateText.SetSprite("3-cai-thung"); break; }
            case BA_CAI_SANH: { stateText.SetSprite("3-cai-sanh"); break; }
            case LUC_PHE_BON: { stateText.SetSprite("luc-Phe-Bon"); break; }
            case BINH_LUNG: { stateText.SetSprite("Binh_lung"); break; }
            case SAP_BA_CHI: { stateText.SetSprite("sap-3-chi"); break; }
            case BAT_SAP_LANG: { stateText.SetSprite("bat_sap_lang"); break; }
           
        }
    }

    /// <summary>
    /// Shrinks the state sprite evenly when it is wider than maxWidthSprite (width 200 with a max
    /// of 150 gives scale 0.75), then places it from the anchor. Example: stateAlignment 1 and
    /// width 80 gives x = anchor.x - 40.
    /// </summary>
    void resizeTextState()
    {
        Vector3 temp = stateText.GetBounds().size;
        if (temp.x > maxWidthSprite)
        {
            stateText.scale = new Vector3(maxWidthSprite / temp.x, maxWidthSprite / temp.x, 1);
        }
        // The offset uses the renderer's world-space bounds, read after the scale change, so the
        // scaled width is used.
        stateText.transform.localPosition =
            new Vector3(
                centerStateAnchor.x - stateAlignment * stateText.GetComponent<Renderer>().bounds.size.x / 2,
                centerStateAnchor.y,
                centerStateAnchor.z);
    }

    /// <summary>
    /// Same placement rule as resizeTextState, but the scale is fixedScaleRatio or 1 instead of a
    /// fit to maxWidthSprite.
    /// </summary>
    public void setStateWithAligment(int state, bool isScale)
    {
        setState(state);

        if (isScale)
        {
            stateText.scale = new Vector3(fixedScaleRatio, fixedScaleRatio, 1);
        }
        else
        {
            stateText.scale = new Vector3(1, 1, 1);
        }

        stateText.transform.localPosition =
            new Vector3(
                centerStateAnchor.x - stateAlignment * stateText.GetComponent<Renderer>().bounds.size.x / 2,
                centerStateAnchor.y,
                centerStateAnchor.z
            );
    }

    public void setStateWithPosition(int state, Vector3 pos)
    {
    }

    public void turnOffState()
    {
        stateText.gameObject.SetActive(false);
    }

    public void turnOffGold()
    {
        goldLabel.gameObject.SetActive(false);
    }

    /// <summary>
    /// A new message replaces the current one: the bubble's tween and the earlier named coroutine
    /// are stopped before the new one starts.
    /// </summary>
    public void startChat(string Chat)
    {
        iTween.Stop(chatLB.gameObject);
        StopCoroutine("setChatText");
        StartCoroutine("setChatText", Chat);
    }

    public void startEmotion(int spriteID)
    {
        // Accepts ids 0 to 23 only; other values are ignored.
        if (spriteID < 0 || spriteID > BAT_SAP_LANG)
        {
            return;
        }
        Debug.Log("startE");
        iTween.Stop(emotion.gameObject);
        StopCoroutine("setEmotion");
        StartCoroutine("setEmotion", spriteID);
    }

    /// <summary>
    /// Fades every tk2d text and sprite under target from transparent up over 0.5 s while iTween
    /// scales it, then sets alpha 1 and the final scale exactly, so the result does not depend on
    /// frame timing.
    /// </summary>
    public IEnumerator SetScaleAndTransparent(float scale, GameObject target)
    {
        float timeRun = 0.5f;
        iTween.ScaleTo(target, iTween.Hash("x", scale, "y", scale, "time", timeRun, "easeType", iTween.EaseType.easeOutElastic));
        float time = Time.time;
        float t = 0;
        tk2dTextMesh[] com1 = target.GetComponentsInChildren<tk2dTextMesh>();
        tk2dSprite[] com2 = target.GetComponentsInChildren<tk2dSprite>();
        // The children are collected once before the loop, so objects added during the fade keep
        // their own alpha.
        while (Time.time < time + timeRun)
        {
            t += Time.deltaTime / timeRun;
            if (com1 != null)
            {
                for (int i = 0; i < com1.Length; i++)
                {
                    com1[i].color = new Color(com1[i].color.r, com1[i].color.g, com1[i].color.b, t);
                }
            }
            if (com2 != null)
            {
                for (int i = 0; i < com2.Length; i++)
                {
                    com2[i].color = new Color(com2[i].color.r, com2[i].color.g, com2[i].color.b, t);
                }
            }
            yield return null;
        }
        if (com1 != null)
        {
            for (int i = 0; i < com1.Length; i++)
            {
                com1[i].color = new Color(com1[i].color.r, com1[i].color.g, com1[i].color.b, 1);
            }
        }
        if (com2 != null)
        {
            for (int i = 0; i < com2.Length; i++)
            {
                com2[i].color = new Color(com2[i].color.r, com2[i].color.g, com2[i].color.b, 1);
            }
        }
        target.transform.localScale = new Vector3(scale, scale, 1);
    }

    /// <summary>
    /// Plays the animation clip "emotion" + id, e.g. "emotion5", and hides the emotion object after
    /// 3 seconds.
    /// </summary>
    public IEnumerator setEmotion(int id)
    {
        Debug.Log("emotion" + id);
        emotion.gameObject.SetActive(true);
        emotion.Play("emotion" + id);
        yield return new WaitForSeconds(3.0f);
        emotion.gameObject.SetActive(false);
    }

    /// <summary>
    /// An empty string shows nothing. Otherwise the bubble starts at scale 0, and after one frame
    /// it is sized to the text width plus 30, popped in with SetScaleAndTransparent, and hidden 2 s
    /// later.
    /// </summary>
    public IEnumerator setChatText(string chat)
    {
        if (chatLB != null && chatText != null && !chat.Equals(string.Empty))
        {
            chatLB.gameObject.SetActive(true);
            chatText.gameObject.SetActive(true);
            chatLB.gameObject.transform.localScale = new Vector3(0, 0, 1);

            yield return null;
            Debug.Log("chat:::::::::::" + chat);
            chatLB.dimensions = new Vector2(Config.GetWidthString(chat, chatText) + 30, chatLB.dimensions.y);
            chatText.text = chat;
            chatText.color = Color.black;
            chatLB.color = Color.white;
            StartCoroutine(SetScaleAndTransparent(1, chatLB.gameObject));
            yield return new WaitForSeconds(2f);
            chatLB.gameObject.SetActive(false);
        }
        yield return null;
    }

    public void setBalanceWithEffect(long amount)
    {
        StartCoroutine(startBalanceEffect(amount, 2.0f));
    }

    public void setBalanceWithEffect(long amount, float timeRun)
    {
        StartCoroutine(startBalanceEffect(amount, timeRun));
    }

    /// <summary>
    /// Counts the shown cash linearly from player.cash to amount. Example: 1000 to 3000 over 2 s
    /// shows 2000 after 1 s. The last SetBalance makes the final value exact. The starting value is
    /// captured once, so the SetBalance writes to player.cash during the loop do not change the
    /// curve.
    /// </summary>
    IEnumerator startBalanceEffect(long amount, float timeRun)
    {
        long currentBalance = player.cash;
        long temp = amount - currentBalance;
        float time = Time.time;
        while (Time.time < time + timeRun)
        {
            SetBalance(currentBalance + (long)(((Time.time - time) / timeRun) * temp));
            yield return null;
        }
        SetBalance(amount);
    }

    /// <summary>
    /// Adds positive amounts to tienTo and shows the total; zero or negative amounts are ignored.
    /// The pill width is max(60, 18 * text length), e.g. a 5-character label gives 90.
    /// </summary>
    public void SetTo(long to)
    {
        if (to > 0)
        {
            tienTo += to;
            toSprite.transform.parent.gameObject.SetActive(true);
            toLabel.text = Config.FormatGold(tienTo);
            int temp = 60;
            if (BA_CAI_THUNG * toLabel.text.Length > temp)
            {
                temp = BA_CAI_THUNG * toLabel.text.Length;
            }
            toSprite.dimensions = new Vector2(temp, 39.13219f);
        }
    }

	/// <summary>
	/// Writes the amount into player.cash before updating the label, so later reads of player.cash
	/// (startBalanceEffect, showPopupInfo) see it. It also forwards the amount to the avatar view
	/// when there is one.
	/// </summary>
	public void SetBalance(long amount)
	{
		player.cash = amount;
        if (cashLabel != null)
        {
            if (Config.currentTable.info.currentMoney == 2)
            {
                cashLabel.text = "©^Cfcc530ff" + Config.ConvertAmountToShortText(player.cash);
            }
            else if (Config.currentTable.info.currentMoney == 1)
            {
                cashLabel.text = "¶^Cfcc530ff" + Config.ConvertAmountToShortText(player.cash);
            }
        }
        if (avatarPlayer != null)
        {
            avatarPlayer.setBalanceWithEffect(player.cash);
        }
	}
	
	/// <summary>
	/// URL of the last avatar load started; it is not cleared by Reset.
	/// </summary>
	private string lastAvatarUrl = "";
    public void UpdateAvatar()
    {

        avatarGame.gameObject.SetActive(true);
        // Starts a new load only when the URL changes, so filling the seat again for the same user
        // reuses the texture already loaded.
        if (!lastAvatarUrl.Equals(user.avatarUrl))
        {
            StartCoroutine(Config.LoadAvatarURL(avatarGame, user.avatarUrl));
            lastAvatarUrl = user.avatarUrl;
        }
    }

   
    void TweenedSomeValue1(float val)
    {
    }

    /// <summary>
    /// Set only the alpha of the chat text or the bubble to val and keep their colour.
    /// </summary>
    void TweenedSomeValue2(float val)
    {
        Color c = chatText.color;
        c.a = val;
        chatText.color = c;
    }

    void TweenedSomeValue3(float val)
    {
        Color c = chatLB.color;
        c.a = val;
        chatLB.color = c;
    }

    public void setMaster(bool master)
    {
        if (avatarPlayer != null)
        {
            avatarPlayer.setMaster(master);
        }
    }

    public void setQuickInvite()
    {
        if (moiNhanh != null)
        {
            moiNhanh.gameObject.SetActive(true);
        }
        if (avatarPlayer != null)
        {
            avatarPlayer.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Sends a quick-invite request for the current table, but only while no user is seated here.
    /// </summary>
    public void QuickInvite()
    {
        if (user == null)
        {
            ClientRequest.SendMoiNhanh(Config.currentTable.info);
        }
    }

    /// <summary>
    /// Shows the short info popup for this seat, creating it from Resources when none exists. Right
    /// after it is created the code calls ShortInfoPopup.Instance rather than temp, so the new
    /// popup must already have registered itself as Instance.
    /// </summary>
    public void showPopupInfo()
    {
        if (ShortInfoPopup.Instance == null)
        {
            ShortInfoPopup temp = Instantiate(Resources.Load("ShortInfoPopup", typeof(ShortInfoPopup))) as ShortInfoPopup;
            temp.transform.parent = LockScene.currentScreenObject.transform;
            temp.transform.localPosition = posPopupInfo;
            temp.gameObject.SetActive(true);

            // Mau Binh seats draw their avatar through AvatarPlayer, while other screens use
            // avatarGame, so the popup is given whichever one holds the picture.
            if (LockScene.currentScreen.Equals("MauBinhScreen"))
            {
                ShortInfoPopup.Instance.show(user, avatarPlayer.avatar, player.cash);
            }
            else
            {
                ShortInfoPopup.Instance.show(user, avatarGame, player.cash);
            }
        }
        else
        {
            if (LockScene.currentScreen.Equals("MauBinhScreen"))
            {
                ShortInfoPopup.Instance.show(user, avatarPlayer.avatar, player.cash);
            }
            else
            {
                ShortInfoPopup.Instance.show(user, avatarGame, player.cash);
            }
            ShortInfoPopup.Instance.transform.localPosition = posPopupInfo;
        }
    }

    /// <summary>
    /// Gives the seat the same look as the waiting state in SetUserGame: the avatar is blurred and
    /// countDownSprite1 is full with a black burn effect. This happens only when an AvatarPlayer is
    /// wired.
    /// </summary>
    public void setPlayerBlur()
    {
        if (avatarPlayer != null)
        {
            avatarPlayer.setBlur();
            countDownSprite1.ValueF = 1f;
            EnergyBarBase countDownSprite1NGBB = countDownSprite1.GetComponent<EnergyBarBase>();
            countDownSprite1NGBB.effectBurn = true;
            countDownSprite1NGBB.effectBurnTextureBarColor = Color.black;
        }
    }

    /// <summary>
    /// Undoes setPlayerBlur; Reset calls this, so an empty seat never keeps the blur or the burn
    /// effect.
    /// </summary>
    public void resetBlur()
    {
        if (avatarPlayer != null)
        {
            avatarPlayer.resetBlur();
            countDownSprite1.ValueF = 0f;
            EnergyBarBase countDownSprite1NGBB = countDownSprite1.GetComponent<EnergyBarBase>();
            countDownSprite1NGBB.effectBurn = false;
        }
    }

    public void waitplayer()
    {
        if (waitPlayerText != null)
        {
            waitPlayerText.gameObject.SetActive(true);
        }
    }
}
