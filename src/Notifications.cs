/*
 * Runs the notification popup. show clears it, reads the hide-for-today preference, switches on
 * LockScene and requests notifications; getNotifications then switches LockScene off, builds one
 * title button per kept notification and selects the first. When the selected title changes,
 * showContent fills the text and starts setContent, which lays out banner, countdown and action
 * buttons and records each button's action code. action either opens the VIP panel or calls hide,
 * whose slide-out ends in CloseEnd, which opens the target of the selected action. Indexes of
 * groupTitleBt must match listNotification, and indexes of groupBtAction must match listStrAct.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using tofu.god.model;

public class Notifications : MonoBehaviour {

    private static Notifications instance;
    public static Notifications Instance { get { return instance; } }

	/// <summary>
	/// Folder under ConfigSQL.path holding banner images named by notification id.
	/// </summary>
	public static string IMAGE_FOLDER = "EventImage";

    public tk2dUIToggleButton checkAlwaysHide;
	/// <summary>
	/// Notifications kept after filtering, in title button order.
	/// </summary>
	public List<Notification> listNotification;

    public tk2dUIScrollableArea listTitle;
    public tk2dUIScrollableArea content;

    public tk2dUIToggleButtonGroup groupTitleBt;
	public tk2dUIToggleButtonGroup groupBtAction;

    public tk2dUIToggleControl btActionTemp;
    public tk2dUILayout titleBt;
    public tk2dUILayout groupContent;

    public tk2dTextMesh textContent;
    public tk2dTextMesh textCountDownTime;

	private Texture2D texture;
	private tk2dSpriteCollectionData temp;

    public tk2dSprite bannerImage;

	/// <summary>
	/// Action buttons and their action code strings, kept in the same order so one selected index
	/// reads both.
	/// </summary>
	private List<tk2dUIToggleControl> listBtAction = new List<tk2dUIToggleControl>();
	private List<string> listStrAct = new List<string>();

    /// <summary>
    /// Index of the title whose content is shown; -1 forces the next showContent to rebuild.
    /// </summary>
    public int currentSelect = -1;

    public GameObject vipInfo;

    void Awake() {
        if (instance != null) {
            Destroy(instance.gameObject);
        }
        instance = this;
    }            

    // Use this for initialization
    void Start() {
        textContent.text = string.Empty;
        if (bannerImage != null) {
            bannerImage.gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update() {

    }

    public void show() {
		closeType = 0;
		gameObject.SetActive (true);
		clear ();
        // Only the presence of the TAT_THONG_BAO key sets the toggle; the stored date is not read
        // here.
        checkAlwaysHide.IsOn = PlayerPrefs.HasKey("TAT_THONG_BAO");
		Config.showNotification = false;

        LockScene.Instance.gameObject.SetActive(true);
        ClientRequest.requestNotification();
    }

    //an popup
    public void hide() {
        // Toggle off removes the key and toggle on stores today's date under it; setAlwaysHide
        // applies the same rule when the toggle changes.
        if (!checkAlwaysHide.IsOn) {
            if (PlayerPrefs.HasKey("TAT_THONG_BAO")) {
                PlayerPrefs.DeleteKey("TAT_THONG_BAO");
                PlayerPrefs.Save();
            }
        } else {
            PlayerPrefs.SetString("TAT_THONG_BAO", System.DateTime.Today.ToString());
            PlayerPrefs.Save();
        }
		SoundManager.Instance.close ();
		// Slides the popup up to y 1000, and iTween then calls CloseEnd on this object.
		iTween.MoveTo(gameObject, iTween.Hash("y", 1000, "time", 0.3f, "easeType", iTween.EaseType.easeInQuad, "onComplete", "CloseEnd"));
    }
	void CloseEnd() {
		if (TaiXiuScreen.Instance == null) {
			ListGameScreen.Instance.ShowTaiXiu ();
		}
		gameObject.SetActive (false);
		// Restores the resting position so the next show appears in place.
		transform.localPosition = new Vector3 (0, 0, 200);
		// Closing without a selected action button stops here; otherwise the button's code picks
		// what opens next, with codes 2 to 5 all opening the shop prefab under the current screen.
		if (groupBtAction.SelectedIndex < 0)
						return;
		switch (int.Parse (listStrAct [groupBtAction.SelectedIndex])) {
		case 2:
			TheNewShop shop = Instantiate (Resources.Load ("theNewShop", typeof(TheNewShop))) as TheNewShop;
			shop.transform.parent = LockScene.currentScreenObject.transform;
			break;
		case 3:
			shop = Instantiate (Resources.Load ("theNewShop", typeof(TheNewShop))) as TheNewShop;
			shop.transform.parent = LockScene.currentScreenObject.transform;
			break;
		case 4:
			shop = Instantiate (Resources.Load ("theNewShop", typeof(TheNewShop))) as TheNewShop;
			shop.transform.parent = LockScene.currentScreenObject.transform;
			break;
		case 5:
			shop = Instantiate (Resources.Load ("theNewShop", typeof(TheNewShop))) as TheNewShop;
			shop.transform.parent = LockScene.currentScreenObject.transform;
			break;
		case 6:
			ListGameScreen.Instance.showPopupMission();
			break;
		case 7:
			ListGameScreen.Instance.showPopupRank();
			break;
		case 8:
			ListGameScreen.Instance.ShowPopupGhepChu();
			break;
		default:
						break;
				}
	}
    
    public void setAlwaysHide() {
        if (!checkAlwaysHide.IsOn) {
            if (PlayerPrefs.HasKey("TAT_THONG_BAO")) {
                PlayerPrefs.DeleteKey("TAT_THONG_BAO");
                PlayerPrefs.Save();
            }
            Debug.Log("Bat thong bao trong ngay");
        } else {
            PlayerPrefs.SetString("TAT_THONG_BAO", System.DateTime.Today.ToString());
            PlayerPrefs.Save();
            Debug.Log("Tat thong bao trong ngay");
        }
    }

    public void getNotifications(List<Notification> listNotifi) {
        LockScene.Instance.gameObject.SetActive(false);
        Debug.Log("get notification " + listNotifi.Count);
        listNotification = new List<Notification>();

        List<tk2dUIToggleButton> listButton = new List<tk2dUIToggleButton>();
        for (int i = 0; i < listNotifi.Count; i++) {
            // When the lock list contains 212, notifications whose lower-cased title or content
            // contains the phrase checked below are dropped and get no title button.
            List<int> listLockID = ConfigKeyInfo.getIOSLockVersion();
            if (listLockID.Contains(212) && (listNotifi[i].title.ToLower().Contains("đổi thưởng")
            || listNotifi[i].content.ToLower().Contains("đổi thưởng"))) {
                continue;
            }

            tk2dUILayout titleNoti = Instantiate(titleBt) as tk2dUILayout;
            titleNoti.gameObject.SetActive(true);
            // Appends the title at the end of the scroll list, then resets its z to 0.
            listTitle.ContentLayoutContainer.AddLayoutAtIndex(titleNoti, tk2dUILayoutItem.FixedSizeLayoutItem(), listTitle.ContentLayoutContainer.ItemCount);
            Vector3 tempPosition = titleNoti.transform.localPosition;
            tempPosition.z = 0;
            titleNoti.transform.localPosition = tempPosition;
            tk2dUIToggleControl groupTitle = titleNoti.GetComponent<tk2dUIToggleControl>();
            groupTitle.descriptionTextMesh.text = listNotifi[i].title;

            listButton.Add(groupTitle);
            listNotification.Add(listNotifi[i]);
        }

        // Index 0 is the first kept notification.
        groupTitleBt.AddNewToggleButtons(listButton.ToArray());
        groupTitleBt.SelectedIndex = 0;
    }

    public void clear() {
        //clear title
        foreach (Transform trans in listTitle.contentContainer.transform) {
            if (trans != null)
                Destroy(trans.gameObject);
        }
        // Destroying the objects does not remove their layout entries, so the item list is emptied
        // as well.
        listTitle.ContentLayoutContainer.layoutItems.RemoveRange(0, listTitle.ContentLayoutContainer.ItemCount);

        //clear content 
        textContent.text = string.Empty;
        foreach (tk2dUIToggleControl bt in listBtAction) {
            Destroy(bt.gameObject);
        }
        listBtAction.Clear();
        listStrAct.Clear();

        // Resetting currentSelect and scrolling to the top make the next selection rebuild from a
        // clean state.
        currentSelect = -1;
        content.Value = 0;
        StopCoroutine("CountDownTime");
    }

    public void showContent() {
        // Reselecting the title already shown does nothing.
        if (groupTitleBt.SelectedIndex != currentSelect) {
            //clear content
            textContent.text = string.Empty;
            textContent.gameObject.SetActive(true);
            textCountDownTime.gameObject.SetActive(false);
            currentSelect = groupTitleBt.SelectedIndex;
            // Both coroutines are started by name, which StopCoroutine with a string needs in
            // order to stop them.
            StopCoroutine("CountDownTime");
            StopCoroutine("setContent");

            foreach (tk2dUIToggleControl bt in listBtAction) {
                Destroy(bt.gameObject);
            }
            listBtAction.Clear();
            listStrAct.Clear();

            Notification notifi = listNotification[groupTitleBt.SelectedIndex];
            textContent.text = notifi.content;            

            StartCoroutine("setContent");
            Debug.Log("show content notifi : " + notifi.title);
        }
    }

    /// <summary>
    /// Splits a count of seconds into days, hours, minutes and seconds with localized suffixes,
    /// padding hours, minutes and seconds to two digits; 90061 gives 1 day, then 01, 01 and 01.
    /// </summary>
    public string getTime(long time) {
        int day = (int)(time / 24 / 3600);
        time = time % (24 * 3600);

        int hour = (int)(time / 3600);
        time = time % 3600;

        int minute = (int)(time / 60);
        int second = (int)(time % 60);

        string result = day + LanguageManager.GetText("notification04");

        if (hour < 10) {
            result += "0";
        }
        result += hour + LanguageManager.GetText("notification01");

        if (minute < 10) {
            result += "0";
        }
        result += minute + LanguageManager.GetText("notification02");

        if (second < 10) {
            result += "0";
        }
        result += second + LanguageManager.GetText("notification03");

        return result;
    }

    /// <summary>
    /// Updates the text once per second down to 1, then shows the notification05 text; a count of
    /// zero or less shows it at once.
    /// </summary>
    IEnumerator CountDownTime(long second) {
        long countTime = second;
        while (countTime > 0) {
            textCountDownTime.text = getTime(countTime);
            yield return new WaitForSeconds(1f);
            countTime--;
        }
        textCountDownTime.text = LanguageManager.GetText("notification05");
    }

    IEnumerator setContent() {
        // A frame passes after showContent set the text, before any sizes are read.
        yield return null;
        Notification notifi = listNotification[groupTitleBt.SelectedIndex];

        //set banner
        float offset = 0;
        // With a banner loaded, offset becomes the banner height plus 10, the banner is centered
        // in that band at x 370, and 30 more units separate it from the text.
        if (bannerImage != null && setBanner(notifi.id)) {
            yield return null;

            offset = bannerImage.GetComponent<Renderer>().bounds.size.y + 10;
            bannerImage.transform.localPosition = new Vector3(370, -offset / 2, 0);
            offset += 30;
        }
		
		textContent.transform.localPosition = new Vector3 (0, -offset, 0);
		
		// startY is the running layout depth: text height, a 60 unit gap and the banner band.
		float startY = textContent.GetComponent<Renderer>().bounds.size.y + 60 + offset;

        //set thoi gian
		if (notifi.dateStart != 0L) {
			textCountDownTime.gameObject.SetActive(true);
			textCountDownTime.transform.localPosition = new Vector3(370, -startY-50, -0.5f);
			// Counts down from now, in Unix seconds, to dateEnd; the countdown sits 50 units below
			// the text and adds 120 to the depth.
			StartCoroutine("CountDownTime", notifi.dateEnd 
			               - (long)System.DateTime.UtcNow.Subtract(new System.DateTime(1970, 1, 1)).TotalSeconds);
			startY += 120;
		}

        //set button
		if (!notifi.button.Equals (string.Empty)) {
			string[] arrBtText = notifi.button.Split ('#'); 
			
			//Set vi tri
			int startX = (740-226*arrBtText.Length - 20*(arrBtText.Length-1))/2;
			
			for (int i = 0; i < arrBtText.Length; i++) {
				tk2dUIToggleControl btTemp = Instantiate(btActionTemp) as tk2dUIToggleControl;
				btTemp.gameObject.SetActive(true);
							
				// Codes 1 to 8 pick a label; int.Parse throws on a non-numeric code.
				switch(int.Parse(arrBtText[i])){
				case 1:
					btTemp.descriptionTextMesh.text = LanguageManager.GetText("notification06");
					break;
				case 2:
					btTemp.descriptionTextMesh.text = LanguageManager.GetText("notification07");
					break;
				case 3:
					btTemp.descriptionTextMesh.text = LanguageManager.GetText("notification08");
					break;
				case 4:
					btTemp.descriptionTextMesh.text = LanguageManager.GetText("notification09");
					break;
				case 5:
					btTemp.descriptionTextMesh.text = LanguageManager.GetText("notification10");
					break;
				case 6:
					btTemp.descriptionTextMesh.text = LanguageManager.GetText("notification11");
					break;
				case 7:
					btTemp.descriptionTextMesh.text = LanguageManager.GetText("notification12");
					break;
				case 8:
					btTemp.descriptionTextMesh.text = LanguageManager.GetText("notification13");
					break;
				}
				
				btTemp.transform.parent = textContent.transform.parent.transform;
				btTemp.transform.localPosition = new Vector3((float)(startX+i*246), -startY, 0);
							
				listBtAction.Add(btTemp);
			}
			
			listStrAct.AddRange (arrBtText);
			
			// Scroll length reaches 100 past the button row, or 30 past the last content when
			// there are no buttons.
			content.ContentLength = startY+100;
		} else {
			content.ContentLength = startY+30;
		}
		
		// No action is preselected, so CloseEnd opens nothing unless the user picks a button.
		groupBtAction.SelectedIndex = -1;
		groupBtAction.AddNewToggleButtons(listBtAction.ToArray());
		
		content.Value = 0;
		yield return null;
    }    

    /// <summary>
    /// Loads EventImage/{id}.jpg from ConfigSQL.path into a new texture and banner sprite,
    /// destroying the previous texture and generated collection first; any exception hides the
    /// banner and returns false, so setContent lays out without it.
    /// </summary>
    bool setBanner(int idBanner) {
        try {
			string FilePath = ConfigSQL.path + "/" + IMAGE_FOLDER + "/" + idBanner + ".jpg";
			
			if (texture != null) {
				Destroy(texture);
			}
			
			// LoadImage replaces this placeholder size and format with those of the loaded image.
			texture = new Texture2D(520, 520, TextureFormat.DXT1, false);
			texture.LoadImage(System.IO.File.ReadAllBytes(FilePath));
			
			Rect rect = new Rect(0, 0, texture.width, texture.height);
			Vector2 anchor = new Vector2(rect.width*0.5f, rect.height*0.5f);
			tk2dSpriteCollectionSize size = tk2dSpriteCollectionSize.ForTk2dCamera();
			size.pixelsPerMeter = 1;
			if (temp != null) {
				Destroy(temp.gameObject);
			}
			temp = tk2dRuntime.SpriteCollectionGenerator.CreateFromTexture(texture, size, rect, anchor);
			temp.transform.parent = transform;
			bannerImage.SetSprite(temp, 0);
			bannerImage.gameObject.SetActive(true);
			return true;
		} catch (System.Exception) {
            bannerImage.gameObject.SetActive(false);
            return false;
        }
    }
	
	/// <summary>
	/// Action code of the last pressed action button, reset to 0 by show.
	/// </summary>
	int closeType = 0;
	//type
	// 1:show vip info
	// 2:shop tab 1 napthe iap
	// 3:shop tab 2 napthe
	// 4:shop tab 3 napthe sms
	// 5:shop rut tien
	// 6:show popup mission
	// 7:show popup rank

	public void action () {
		Debug.Log ("action button = "+listStrAct[groupBtAction.SelectedIndex]);
		// Code 1 opens the VIP panel and clears the selection, so a later close opens nothing; any
		// other code closes the popup and CloseEnd acts on the selection.
		closeType = int.Parse (listStrAct [groupBtAction.SelectedIndex]);

		if (closeType == 1) {
			showVipInfo();
			groupBtAction.SelectedIndex = -1;
		} else {
			hide ();
		}

		
	}

    void showVipInfo() {
        vipInfo.gameObject.SetActive(true);
    }
    public void hideVipInfo()
    {
        // oncompletetarget sends the callback to this object, since resetPopupVipPosition is
        // defined here and not on vipInfo.
        iTween.MoveTo(vipInfo.gameObject, iTween.Hash("y", 1000, "time", 0.5f, "easeType", iTween.EaseType.easeInQuad, "onComplete", "resetPopupVipPosition", "oncompletetarget", gameObject));
    }
    void resetPopupVipPosition()
    {
        vipInfo.gameObject.SetActive(false);
        // Puts the panel back at its resting position for the next showing.
        vipInfo.transform.localPosition = new Vector3(0, 0, -50);
    }
}
