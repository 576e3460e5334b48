/*
 * Shows one table cell of a list from a TableInfo and sends a click on it to ManageTableScreen.
 * SetTableGame fills the labels, an occupancy sprite and up to two badges; SetNoTableGame hides
 * them and the collider for an empty cell; setTableBG toggles the background by index parity.
 */
using UnityEngine;
using tofu.god;
using tofu.god.model;
using tofu.god.room;
using tofu.manage;

public class Table9Game : MonoBehaviour {
	//Model
	public TableInfo tableInfo;
	public tk2dTextMesh idLabel;
	public tk2dSprite theLoaiSprite;
	public tk2dTextMesh nameTableLabel;
	public tk2dTextMesh betLabel;
	public GameObject BG;
	public tk2dSprite[] vipIcons;
	public tk2dTextMesh txtPlayers;
	public tk2dSprite spritePlayer;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void SetTableGame(TableInfo _tableInfo){
		tableInfo = _tableInfo;
		idLabel.text = tableInfo.id + string.Empty;
		if (tableInfo.name!=null) {
			nameTableLabel.text = tableInfo.name;
		}
		else {
			nameTableLabel.text = "Không còn gì để mất";
		}
		betLabel.text = Config.ConvertAmountToShortText(tableInfo.minBet);

		// With a maximum of 9, integer division puts the half mark at 4: size 0 uses the empty
		// sprite, sizes 1 to 8 land on the same sprite through either branch, and 9 or more uses
		// the full one.
		int totalUserInTable = tableInfo.maxNumberOfPlayer;
		if (tableInfo.size==0) {
			spritePlayer.SetSprite("nguoiDen");
		}
		else if (tableInfo.size<=totalUserInTable/2 ) {
					spritePlayer.SetSprite("4tren9");
		}
		else if(tableInfo.size<=totalUserInTable-1){
					spritePlayer.SetSprite("4tren9");
		}
		else {
					spritePlayer.SetSprite("nguoiTrang");
		}
		spritePlayer.gameObject.SetActive(true);
		
		
		txtPlayers.text = "("+tableInfo.size+"/"+totalUserInTable+")";
		txtPlayers.gameObject.SetActive(true);

		// Badges fill slot 0 first in the order table type 1, solo, vip, and at most two show, so
		// a type-1 solo vip table shows A and S but no V.
		if (tableInfo.tableType == 1) {
			vipIcons[0].SetSprite("A");
			vipIcons[0].gameObject.SetActive(true);
			if(tableInfo.solo == 1){
				vipIcons[1].SetSprite("S");
				vipIcons[1].gameObject.SetActive(true);
			}
			else if(tableInfo.vip > 0){
				vipIcons[1].SetSprite("V");
				vipIcons[1].gameObject.SetActive(true);
			}
			else {
				vipIcons[1].gameObject.SetActive(false);
			}
		}
		else if(tableInfo.solo == 1) {
			vipIcons[0].SetSprite("S");
			vipIcons[0].gameObject.SetActive(true);
			if(tableInfo.vip > 0){
				vipIcons[1].SetSprite("V");
				vipIcons[1].gameObject.SetActive(true);
			}
			else{
				vipIcons[1].gameObject.SetActive(false);
			}
		}
		else if(tableInfo.vip > 0){
			vipIcons[0].SetSprite("V");
			vipIcons[0].gameObject.SetActive(true);
			vipIcons[1].gameObject.SetActive(false);
		}
		else {
			vipIcons[0].gameObject.SetActive(false);
			vipIcons[1].gameObject.SetActive(false);
		}

	}
	
	public void SetNoTableGame()
	{
		// Disables the first BoxCollider found on this object or its children so an empty cell
		// takes no clicks; the background is left as it is.
		GetComponentInChildren <BoxCollider> ().enabled = false;
		idLabel.gameObject.SetActive (false);
		theLoaiSprite.gameObject.SetActive (false);
		nameTableLabel.gameObject.SetActive (false);
		betLabel.gameObject.SetActive (false);
		spritePlayer.gameObject.SetActive (false);
		txtPlayers.gameObject.SetActive (false);

		for (int i = 0; i < vipIcons.Length; i++) {
			vipIcons[i].gameObject.SetActive (false);
		}



	}
	public void setTableBG(int temp){
		// Even indexes hide the background and odd ones show it, giving alternating rows.
		if(temp%2==0){
			BG.SetActive(false);
		}
		else {
			BG.SetActive(true);
		}
	}

	void Click(){
		ManageTableScreen.Instance.ChoiceTable(tableInfo);
	}
}
