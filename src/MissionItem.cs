/*
 * Fills one row of a mission list from a UserMission and reacts to taps on it. setMissionItem must
 * run first. It stores the mission, loads the mission icon from the mission asset bundle, picks
 * which of the done label, receive button and progress widgets are visible, and parses the
 * mission's gift JSON into reward rows. getMissionId, sendGetReward, setDone and TouchItemMission
 * all read the stored mission, and setDone also reuses the parsed gift list kept in dict to build
 * its reward message.
 */
using UnityEngine;
using MadLevelManager;
using tofu.god.model;
using SimpleJSON;
using MadCommons;

public class MissionItem : MonoBehaviour {

	public tk2dTextMesh textTit;
	public tk2dTextMesh textDes;
	public tk2dTextMesh textGift;
	public tk2dTextMesh textDone;
	public tk2dTextMesh textProgress1;
	public tk2dTextMesh textProgress2;
	public GameObject tick;
	public tk2dClippedSprite progressBar;
	public GameObject btReceive;
	public tk2dSprite icon;
	/// <summary>
	/// Parallel arrays indexed by reward position; each must hold at least as many entries as the
	/// gift JSON array has items.
	/// </summary>
	public tk2dTextMesh[] textGiftItem;
	public tk2dSprite[] iconGift;

	/// <summary>
	/// Set by setMissionItem; every other public method reads it.
	/// </summary>
	private UserMission mission;
	private Texture2D texture;
	/// <summary>
	/// Runtime sprite collection generated for the latest icon, parented under this row's
	/// transform.
	/// </summary>
	private tk2dSpriteCollectionData temp;
	/// <summary>
	/// Parsed gift array, kept so setDone can list the rewards without parsing again.
	/// </summary>
	JSONNode dict;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	//set gia tri cho mission
	public void setMissionItem (UserMission userMission) {
		mission = userMission;
		textTit.text = mission.name;
		textDes.text = mission.des;
				
        Rect rect;
        Vector2 anchor;
		
		// Collection size matched to the tk2d camera with one pixel per unit, so a generated
		// sprite starts at its texture's pixel size.
		tk2dSpriteCollectionSize size = tk2dSpriteCollectionSize.ForTk2dCamera();
		size.pixelsPerMeter = 1;
		
		// Color prefix for the gift texts; every branch below assigns one.
		string color = string.Empty;
		
		//lay icon hien thi
		try {
			// Any failure here is swallowed, for example LoadAsset returning null so that
			// texture.width throws, and the row keeps its previous icon sprite.
			texture = LoadAssetFromAssetBundle.Instance.bundleMission.LoadAsset(mission.avatar+string.Empty, typeof(Texture2D)) as Texture2D;
			
	        rect = new Rect(0, 0, texture.width, texture.height);
	        anchor = new Vector2(rect.width * 0.5f, rect.height * 0.5f);
			temp = tk2dRuntime.SpriteCollectionGenerator.CreateFromTexture(texture, size, rect, anchor);
			temp.transform.parent = transform;
			icon.SetSprite(temp, 0);
			// Scales the sprite to draw 63 units across whatever the texture size, e.g. a 126x126
			// texture gets scale 0.5.
			icon.scale = new Vector3(63f/texture.width, 63f/texture.height, 1f);
		} catch (System.Exception) {
		}
		
		// Finished mission: a nonzero reward shows the done label, a zero reward shows the receive
		// button instead, and reward and tick together pick the color prefix.
		if (mission.currentPoint == mission.maxPoint) {//hoan thanh
			textProgress1.gameObject.SetActive (false);
			textProgress2.gameObject.SetActive (false);
			
			textDone.gameObject.SetActive (mission.reward != 0);
			btReceive.gameObject.SetActive (mission.reward == 0);
			
			if (mission.reward != 0) {
				color = "^Cff0000ff";
			} else if (mission.tick != 0) {
				color = "^Cffffffff";
			} else {
				color = "^Cff9101ff";
			}
			
		} else {
			// Unfinished mission: type 0 shows only the first progress text, type 1 shows the
			// count text and bar, and any other type leaves visibility unchanged.
			switch(mission.type) {
			case 0://nhan thuong
				textDone.gameObject.SetActive (false);
				btReceive.gameObject.SetActive (false);
				textProgress1.gameObject.SetActive (true);
				textProgress2.gameObject.SetActive (false);
				break;
			case 1://hoan thanh
				textDone.gameObject.SetActive (false);
				btReceive.gameObject.SetActive (false);
				textProgress1.gameObject.SetActive (false);
				textProgress2.gameObject.SetActive (true);
				
				textProgress2.text = mission.currentPoint+"/"+mission.maxPoint;
				// Clip width is the fraction done, e.g. 3 of 10 points shows 0.3 of the bar.
				progressBar.ClipRect = new Rect (0f, 0f, (float)mission.currentPoint/(float)mission.maxPoint, 1);
				break;
			}
			
			if (mission.tick != 0) {
				color = "^Cffffffff";
			} else {
				color = "^Cff9101ff";
			}
		}
		
		// The prefix is prepended to whatever textGift already holds.
		textGift.text = color+textGift.text;
		Debug.Log(mission.name+"-gift = "+mission.gift+"---");
		
		tick.gameObject.SetActive (mission.tick != 0);
		
		//set phan thuong
		dict = JSON.Parse (mission.gift);
		
		if (dict != null) {
			// Top row offset that centers rows spaced 52 apart around zero: 3 gifts give 52, so
			// rows sit at 52, 0 and -52; 2 gifts give 26 and -26.
			float yPos = (52*(dict.Count-1))/2;
					
			for (int i = 0; i < dict.Count; i++) {
				// With the item bundle loaded, each gift gets its icon from the bundle by itemId;
				// otherwise only itemId 1 and 2 are shown, with built-in sprites, and other items
				// leave their row untouched.
				if (LoadAssetFromAssetBundle.Instance.bundleItem != null) {
					JSONNode item = dict[i];
					
					
					//set text phan thuong
					textGiftItem[i].text = color+Config.FormatGold(long.Parse((string)item["amount"]));
					
					//lay icon hien thi
					texture = LoadAssetFromAssetBundle.Instance.bundleItem.LoadAsset((string)item["itemId"], typeof(Texture2D)) as Texture2D;
					// A missing bundle texture is logged and the row keeps its old icon, but its
					// text is still shown.
					if(texture != null) {
						rect = new Rect(0, 0, texture.width, texture.height);
						anchor = new Vector2(rect.width * 0.5f, rect.height * 0.5f);
						temp = tk2dRuntime.SpriteCollectionGenerator.CreateFromTexture(texture, size, rect, anchor);
						temp.transform.parent = transform;
						iconGift[i].SetSprite(temp, 0);
					} else {
						Debug.LogError ("loi anh bundle item "+(string)item["itemId"]);
					}

					textGiftItem[i].gameObject.SetActive(true);
	
					textGiftItem[i].transform.localPosition = new Vector3(206.9f, yPos-52*i, -1f);
				} else {
					JSONNode item = dict[i];
					if(((string)item["itemId"]).Equals("1")) {
						textGiftItem[i].text = color+Config.FormatGold(long.Parse((string)item["amount"]));
						iconGift[i].SetSprite("coi2");
						textGiftItem[i].gameObject.SetActive(true);
						textGiftItem[i].transform.localPosition = new Vector3(206.9f, yPos-52*i, -1f);
					} else if(((string)item["itemId"]).Equals("2")) {
						textGiftItem[i].text = color+Config.FormatGold(long.Parse((string)item["amount"]));
						iconGift[i].SetSprite("coi1");
						textGiftItem[i].gameObject.SetActive(true);
						textGiftItem[i].transform.localPosition = new Vector3(206.9f, yPos-52*i, -1f);
					} 
				}
			}
		} else {
			Debug.LogError ("loi phan thuong rong, mission "+mission.missionId);
		}
	}
	
	//lay missionId
	public int getMissionId() {
		return mission.missionId;
	}
	
	//gui yeu cau mission
	public void sendGetReward() {
		// The LockScene object is switched on before the reward request is sent.
		LockScene.Instance.gameObject.SetActive (true);
		ClientRequest.sendGetMissionReward (getMissionId ());
	}
	
	//trang thai mission
	public void setDone () {
		// Swaps the receive button for the done label, then shows a message listing every gift as
		// name x amount, naming items through Config.itemDict by numeric itemId.
		textDone.gameObject.SetActive (true);
		btReceive.gameObject.SetActive (false);
		
		if (dict != null) {
			string tempStr = string.Empty;
			
			// E.g. two gifts build "A x 100, B x 50, " before the final two characters are cut
			// off.
			for (int i=0; i<dict.Count; i++) {
				JSONNode item = dict[i];
				
				tempStr += Config.itemDict[int.Parse((string)item["itemId"])]+" x "+Config.FormatGold(long.Parse((string)item["amount"]))+", ";
			}
			
			//remove 2 ky tu ", " cuoi
			tempStr = tempStr.Substring(0, tempStr.Length-2);
			
			ThongBao.Instance.ShowInfo (LanguageManager.GetText("missionitem01")+tempStr);
		} else {
			Debug.LogError ("Lỗi phần thưởng nhiệm vụ rỗng : "+mission.missionId);
		}
		
		// The quest sound plays whether or not a gift list was parsed.
		SoundManager.Instance.quest ();
	}
	
	//an mission
	public void TouchItemMission () {
		Debug.Log ("MISSION ID:"+getMissionId ());
		// Opens the popup matching the mission id; ids 22 to 26 open the same popups as 17 to 21
		// in the same order, and ids with no branch do nothing.
		if (getMissionId () == 17) {//tienlenmiennam
			ThongBao.Instance.ShowMissionThanhThaoTLMN (mission.des);
		} else if (getMissionId () == 18) {//tienlen dem la
			ThongBao.Instance.ShowMissionThanhThaoTLMNDEMLA (mission.des);
		} else if (getMissionId () == 19) {//mienbac
			ThongBao.Instance.ShowMissionThanhThaoTLMB (mission.des);
		} else if (getMissionId () == 20) {//xam
			ThongBao.Instance.ShowMissionThanhThaoXAM (mission.des);
		} else if (getMissionId () == 21) {//maubinh
			ThongBao.Instance.ShowMissionThanhThaoBINH (mission.des);
		} else if (getMissionId () == 22) {//tienlenmiennam
			ThongBao.Instance.ShowMissionThanhThaoTLMN (mission.des);
		} else if (getMissionId () == 23) {//tienlen dem la
			ThongBao.Instance.ShowMissionThanhThaoTLMNDEMLA (mission.des);
		} else if (getMissionId () == 24) {//mienbac
			ThongBao.Instance.ShowMissionThanhThaoTLMB (mission.des);
		} else if (getMissionId () == 25) {//xam
			ThongBao.Instance.ShowMissionThanhThaoXAM (mission.des);
		} else if (getMissionId () == 26) {//maubinh
			ThongBao.Instance.ShowMissionThanhThaoBINH (mission.des);
		} else if (getMissionId () == 7) {//napthe
			// Shop missions set Config.shopType before opening the shop popup: id 7 uses 2, id 8
			// uses 3 and id 16 uses 1.
			Config.shopType = 2;
			ThongBao.Instance.ShowMissionShop (mission.des);
		} else if (getMissionId () == 8) {//napthe sms
			Config.shopType = 3;
			ThongBao.Instance.ShowMissionShop (mission.des);
		} else if (getMissionId () == 16) {//napthe iap
			Config.shopType = 1;
			ThongBao.Instance.ShowMissionShop (mission.des);
		} else if (getMissionId () == 118) {//fanpage
			ThongBao.Instance.ShowMissionLikeFanPage (mission.des);
		} else if (getMissionId () == 119) {//binh chon
			ThongBao.Instance.ShowMissionVote (mission.des);
		} else if (getMissionId () == 120) {//share
			ThongBao.Instance.ShowMissionShare (mission.des);
		} else if (getMissionId () == 121) {//xocdia
			ThongBao.Instance.ShowMissionThanhThaoXOCDIA (mission.des);
		} else if (getMissionId () == 122) {//tala
			ThongBao.Instance.ShowMissionThanhThaoTALA (mission.des);
		} else if (getMissionId () == 127) {//BAUCUA
			ThongBao.Instance.ShowMissionThanhThaoBAUCUA (mission.des);
		}
	}
}
