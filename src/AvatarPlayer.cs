/*
 * Shows one seated player's name, balance, avatar and VIP icon from a MatchPlayer. The balance
 * gets a currency symbol chosen by the current table's money type, and setBalanceWithEffect counts
 * it up or down over two seconds. setBlur and resetBlur tint every listed sprite and text grey or
 * white.
 */
using UnityEngine;
using System.Collections;
using TCP;
using tofu.god.model;

public class AvatarPlayer : MonoBehaviour {
	public tk2dTextMesh name;
	public tk2dTextMesh balance;
	public tk2dTextMesh chat;
	public tk2dSprite vipIcon;
	public tk2dSprite chipIcon;
	public tk2dSprite masterIcon;
	public tk2dSprite hcIcon;
    public tk2dSprite emotion;
	public Renderer avatar;
	public User user;
	private string lastAvatarUrl = string.Empty;
	public tk2dSprite[] allImage;
	public tk2dTextMesh[] allText;

	void Start () {
	
	}
	
	
	void Update () {
	
	}
    
	/// <summary>
	/// Starting point of the count animation; set by setPlayer and when an animation finishes.
	/// </summary>
	long currentBalance = 0;

	public void setPlayer(MatchPlayer _player) {
		this.user = _player.user;
		name.text = this.user.name;
		currentBalance = _player.cash;
		setBalance (_player.cash);
		avatar.gameObject.SetActive (true);
		// The avatar is reloaded only when the URL changes, so calling setPlayer again for the
		// same player does not download it again.
		if(!lastAvatarUrl.Equals(user.avatarUrl))
		{
			StartCoroutine(Config.LoadAvatarURL(avatar, user.avatarUrl, user.id == Config.user.id));
			lastAvatarUrl = user.avatarUrl;
		}
		Config.SetVipIcon(user, vipIcon);
	}

	public void setMaster(bool master) {
		masterIcon.gameObject.SetActive (master);
	}
	
	public void setBalance(long amount) {
		// Only money types 2 and 1 are formatted; any other type leaves the text as it was.
		if(Config.currentTable.info.currentMoney == 2) {
			balance.text = "©^Cffb400ff" + Config.ConvertAmountToShortText (amount);
        } else if (Config.currentTable.info.currentMoney == 1) {
            balance.text = "¶^Cffb400ff" + Config.ConvertAmountToShortText(amount);
        }
	}
	
	public void setBalanceWithEffect(long amount) {
		StartCoroutine (startBalanceEffect (amount));
	}
	
	/// <summary>
	/// Moves linearly from currentBalance to amount over 2 s: from 1000 to 3000 it shows 2000 after
	/// 1 s, then sets the exact amount at the end.
	/// </summary>
	IEnumerator startBalanceEffect(long amount) {
		long temp = amount - currentBalance;
		float time = Time.time;
		while(Time.time < time + 2) {
			setBalance(currentBalance + (long) (((Time.time - time)/2)* temp));
			yield return null;
		}
		setBalance(amount);
		currentBalance = amount;
	}

	public void setBlur() {
		// About two-thirds grey, so the player looks dimmed.
		Color newColor = new Color (0.6666667f, 0.6666667f, 0.6666667f, 1);
		for(int i =0; i< allImage.Length; i++)
		{
			setAlphaImage(allImage[i], newColor);
		}
		for(int i =0; i< allText.Length; i++)
		{
			setAlphaText(allText[i],newColor);
		}
	}

	public void resetBlur() {
		Color newColor = Color.white;
		for(int i =0; i< allImage.Length; i++)
		{
			setAlphaImage(allImage[i], newColor);
		}
		for(int i =0; i< allText.Length; i++)
		{
			setAlphaText(allText[i],newColor);
		}
	}

	/// <summary>
	/// Null entries in the arrays are skipped.
	/// </summary>
	void setAlphaImage(tk2dSprite image, Color newColor) {
		if(image == null) return;
		image.color = newColor;
	}

	void setAlphaText(tk2dTextMesh text, Color newColor) {
		if(text == null) return;
		text.color = newColor;
	}
}
