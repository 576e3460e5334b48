/*
 * Shows one playing card from a tofu.god.model.Card and animates it on several card-game screens.
 * The SetCardGame methods fill in the rank label and suit sprites. Show_NAM_XAP hides the face and
 * turns the card 180° on Y, while Show_NAM_NGUA shows the face upright. Click, InChoice and InHand
 * move the card between its hand and chosen heights, with behaviour picked by
 * LockScene.currentScreen; drags act only on MauBinhScreen. The Set* coroutines tween scale or
 * rotation, and the dangQuay flag some of them raise makes the shadow and Show_NAM_XAP coroutines
 * wait until the card has settled.
 */
using UnityEngine;
using System.Collections;
using tofu.god.model;
public class CardGame : MonoBehaviour
{

	public tk2dTextMesh rankLabel;
	public tk2dSprite suitSpriteSmall;
	public tk2dSprite suitSpriteBig;
	public tk2dSprite spriteSpecial;
	public tofu.god.model.Card card;
	public tk2dSprite shadow;
	public tk2dSprite white;
	public tk2dSprite inSwap;
	public tk2dSprite back;
	public GameObject anim;
	/// <summary>
	/// Holds IN_HAND, IN_CHOICE or IN_TABLE. Click only toggles between the first two, and IN_TABLE
	/// matters only in the TaLaScreen scoring branch.
	/// </summary>
	public int state = IN_HAND;
	public static int IN_HAND = 1;
	public static int IN_CHOICE = 2;
	public static int IN_TABLE = 3;
	/// <summary>
	/// True while SetScale(scale, timeRun) or the delayed SetRotateY runs, and for 0.4 s after. The
	/// shadow and Show_NAM_XAP coroutines check it every frame and act only once it is false.
	/// </summary>
	private bool dangQuay = false;
	public tk2dSprite canScoreSprite;
	[HideInInspector]
	public Vector3 currentPos;
	//Ta La
	[HideInInspector]
	public int chi;
	[HideInInspector]
	public int thu;

	void Start ()
	{
		spriteSpecial.gameObject.SetActive (false);
	}

	void Update ()
	{

	}

	public void SetCardGame_NAM_XAP (tofu.god.model.Card _card)
	{  
		// Runs as a coroutine, so the face is hidden only after any running turn has settled. The
		// rank and suit are still filled in below, so a later flip shows the right face.
		Show_NAM_XAP ();
		card = _card;
        rankLabel.text = Card.RANK_SYMBOLS [card.rank];
		// Suits 0 and 1 get a black rank label; every other suit gets red.
		if (card.suit == 0 || card.suit == 1) {
			rankLabel.color = Color.black;
		} else {
			rankLabel.color = Color.red;
		}
        suitSpriteSmall.SetSprite(Card.SUIT_SYMBOLS_1[card.suit] + "_1");

        // Ranks 9, 10 and 11 show a sprite named by the rank symbol, moved to a fixed local
        // position. Other ranks use the suit symbol with a _2 suffix, and the small suit sprite
        // always uses _1.
        if (card.rank == 9 || card.rank == 10 || card.rank == 11) {
			suitSpriteBig.SetSprite (string.Empty + Card.RANK_SYMBOLS [card.rank]);
			suitSpriteBig.transform.localPosition = new Vector3(17.8985f, -19.83548f, -0.1f);
		} else {
            suitSpriteBig.SetSprite(Card.SUIT_SYMBOLS_1[card.suit] + "_2");
        }
    }

	public void SetCardGame_NAM_NGUA (tofu.god.model.Card _card)
	{
		// Unlike the face-down setter, this shows the face at once, without waiting for dangQuay.
		Show_NAM_NGUA ();
		card = _card;
		rankLabel.text = Card.RANK_SYMBOLS [card.rank];
		if (card.suit == 0 || card.suit == 1) {
			rankLabel.color = Color.black;
		} else {
			rankLabel.color = Color.red;
		}
        suitSpriteSmall.SetSprite(Card.SUIT_SYMBOLS_1[card.suit] + "_1");
        if (card.rank == 9 || card.rank == 10 || card.rank == 11) {
			suitSpriteBig.SetSprite (string.Empty + Card.RANK_SYMBOLS [card.rank]);
            suitSpriteBig.transform.localPosition = new Vector3(17.8985f, -19.83548f, -0.1f);
        } else {
            suitSpriteBig.SetSprite(Card.SUIT_SYMBOLS_1[card.suit] + "_2");
        }
    }

	/// <summary>
	/// Outside MauBinhScreen and TaLaScreen, a tap raises the card from y -316 to -272 (IN_CHOICE)
	/// or lowers it back, notifying TienLenBaseScreen. TaLaScreen uses -275 and -225 instead, and
	/// MauBinhScreen taps move nothing.
	/// </summary>
	void Click ()
	{
        if (!LockScene.currentScreen.Equals ("MauBinhScreen") && !LockScene.currentScreen.Equals("TaLaScreen")) {
			if (state == IN_HAND) {
				transform.localPosition = new Vector3 (transform.localPosition.x, -272, transform.localPosition.z);
				state = IN_CHOICE;
				// With no TienLenBaseScreen instance the card still moves, but nothing is
				// notified.
				if (TienLenBaseScreen.Instance != null) {
					TienLenBaseScreen.Instance.AutoChoice (this);
				}
			} else if (state == IN_CHOICE) {
				transform.localPosition = new Vector3 (transform.localPosition.x, -316, transform.localPosition.z);
				state = IN_HAND;
				if (TienLenBaseScreen.Instance != null) {
					TienLenBaseScreen.Instance.CheckEffect ();
				}
			}
		}
		if (LockScene.currentScreen.Equals ("TaLaScreen")) {
			if (state == IN_HAND) {
				transform.localPosition = new Vector3 (transform.localPosition.x, -225, transform.localPosition.z);
				state = IN_CHOICE;
			} else if (state == IN_CHOICE) {
				transform.localPosition = new Vector3 (transform.localPosition.x, -275, transform.localPosition.z);
				state = IN_HAND;
			}else if(state == IN_TABLE && canScoreSprite.gameObject.activeSelf){
				TaLaScreen.Instance.sendPhomAn(card);
			}
		}
	}
	
	//Ta La
	public void activeCanScore(bool active){
		canScoreSprite.gameObject.SetActive(active);
	}

	/// <summary>
	/// Marks the card chosen without moving it; on MauBinhScreen the state is left as it is.
	/// </summary>
	public void InChoice ()
	{
		if (!LockScene.currentScreen.Equals ("MauBinhScreen")) {
			state = IN_CHOICE;
		}
	}
	
	/// <summary>
	/// Uses the same heights as the TaLaScreen branch of Click, but tweened: raising takes 0.1 s
	/// and lowering 0.015 s.
	/// </summary>
	public void InChoiceTaLa ()
	{
		iTween.MoveTo(gameObject,iTween.Hash("y",-225,"time",0.1f,"easeType",iTween.EaseType.easeOutBack));
		state = IN_CHOICE;
	}
	
	public void InHandTaLa ()
	{
		iTween.MoveTo(gameObject,iTween.Hash("y",-275,"time",0.015f,"easeType",iTween.EaseType.easeOutBack));
		state = IN_HAND;
	}

	public void InHand ()
	{
		if (!LockScene.currentScreen.Equals ("MauBinhScreen")) {
			iTween.MoveTo(gameObject,iTween.Hash("y",-316,"time",0.015f,"easeType",iTween.EaseType.easeOutBack));
			state = IN_HAND;
		}
	}

	public void ShowShadow ()
	{
		StartCoroutine (SetShowShadow ());
	}
	
	public void turnOffShadow(){
		StartCoroutine (turnoffshowShadow ());
	}
	
	/// <summary>
	/// Both shadow coroutines wait for dangQuay to clear, so the shadow changes only after the card
	/// finishes turning or scaling.
	/// </summary>
	IEnumerator turnoffshowShadow(){
		while (dangQuay) {
			yield return null;
		}
		shadow.gameObject.SetActive (false);
	}
	
	IEnumerator SetShowShadow ()
	{
		while (dangQuay) {
			yield return null;
		}
		shadow.gameObject.SetActive (true);
	}

	public void Show_NAM_XAP ()
	{
		StartCoroutine ("SetShow_NAM_XAP");
	}

	IEnumerator SetShow_NAM_XAP ()
	{
		
		while (dangQuay) {
			yield return null;
		}
		
		rankLabel.gameObject.SetActive (false);
		suitSpriteSmall.gameObject.SetActive (false);
		suitSpriteBig.gameObject.SetActive (false);
		white.gameObject.SetActive (false);
		// The 180° Y turn shows the back; the shadow's local z is 0.2 here and -0.2 in every
		// face-up path.
		transform.localRotation = Quaternion.Euler (0, 180, 0);
		shadow.transform.localPosition = new Vector3 (1f, -1.5f, 0.2f);
	}

	public void Show_NAM_NGUA ()
	{
		rankLabel.gameObject.SetActive (true);
		suitSpriteSmall.gameObject.SetActive (true);
		suitSpriteBig.gameObject.SetActive (true);
		white.gameObject.SetActive (true);
		transform.localRotation = Quaternion.Euler (0, 0, 0);
		shadow.transform.localPosition = new Vector3 (1f, -1.5f, -0.2f);
	}

	void CardCloseBack ()
	{
		Vector3 pos = transform.localPosition;
		
		pos.z += 100;
		
		transform.localPosition = pos;
	}

	/// <summary>
	/// Pushes the card to z 500 and destroys it after 0.4 s; CardDeactive does the same but only
	/// deactivates the object, so it can be enabled again.
	/// </summary>
	void CardDestroy ()
	{
		Vector3 pos = transform.localPosition;
		
		pos.z = 500;
		
		transform.localPosition = pos;
		
		Destroy (gameObject, 0.4f);
	}

	void CardDeactive ()
	{
		Vector3 pos = transform.localPosition;
		
		pos.z = 500;
		
		transform.localPosition = pos;
		
		StartCoroutine (SetDeactive ());
	}

	IEnumerator SetDeactive ()
	{
		yield return new WaitForSeconds (0.4f);
		
		gameObject.SetActive (false);
	}

	/// <summary>
	/// Subscribes to the three EasyTouch drag events; OnDisable and OnDestroy remove the same
	/// handlers, so an inactive card receives no drags.
	/// </summary>
	void OnEnable ()
	{
		EasyTouch.On_Drag += On_Drag;
		EasyTouch.On_DragStart += On_DragStart;
		EasyTouch.On_DragEnd += On_DragEnd;
	}

	void OnDisable ()
	{
		// The object is no longer enable, we unsubscribe the events
		UnsubscribeEvent ();
	}	

	void OnDestroy ()
	{
		// We always unsubscribe the event on destroy
		UnsubscribeEvent ();
	}
	
	void UnsubscribeEvent ()
	{
		EasyTouch.On_Drag -= On_Drag;	
		EasyTouch.On_DragStart -= On_DragStart;
		EasyTouch.On_DragEnd -= On_DragEnd;
	}

	void On_DragStart (Gesture gesture)
	{
		if (gesture.pickObject == gameObject) {
			
		}
	}

	void On_Drag (Gesture gesture)
	{
		// Acts only for the picked card, on MauBinhScreen, while canMove is true. Each drag frame
		// moves the card to the touch point and asks MauBinhScreen for a swap target; the swap
		// itself is requested on drag end.
		if (gesture.pickObject == gameObject && LockScene.currentScreen.Equals ("MauBinhScreen") && MauBinhScreen.Instance.canMove) {
			
			Vector3 pos = gesture.GetTouchToWordlPoint (275);
			
			gameObject.transform.position = pos;
			
			MauBinhScreen.Instance.findObjectToWantSwap (this);
			
		}
	}

	void On_DragEnd (Gesture gesture)
	{
		if (gesture.pickObject == gameObject && LockScene.currentScreen.Equals ("MauBinhScreen") && MauBinhScreen.Instance.canMove) {
			
			MauBinhScreen.Instance.findObjectToSwap (this);
		}
	}

	public void setCurrentPos (Vector3 pos)
	{
		currentPos = pos;
	}

	/// <summary>
	/// Tweens the uniform scale linearly from the current x scale to scale. For example, from 1 to
	/// 0.6 over 0.2 s, d is 0.4 and each frame subtracts 2·deltaTime. The final assignment snaps to
	/// exactly 0.6, since the frame steps rarely sum to it. z scale is always set to 1.
	/// </summary>
	public IEnumerator SetScale (float scale, float timeRun)
	{
		dangQuay = true;
		
		float time = Time.time;
		
		float alpha = transform.localScale.x;
		
		float d = alpha - scale;
		
		while (Time.time < time + timeRun) {
			
			alpha -= (Time.deltaTime * d / (timeRun));
			
			transform.localScale = new Vector3 (alpha, alpha, 1);
			
			yield return null;
			
		}
		
		transform.localScale = new Vector3 (scale, scale, 1);
		
		yield return new WaitForSeconds (0.4f);
		
		dangQuay = false;
	}

	/// <summary>
	/// Same tween after a delay, but this one never sets dangQuay, so shadow changes are not held
	/// back.
	/// </summary>
	public IEnumerator SetScale (float scale, float timeRun, float delay)
	{
		yield return new WaitForSeconds (delay);
		
		float time = Time.time;
		
		float alpha = transform.localScale.x;
		
		float d = alpha - scale;
		
		while (Time.time < time + timeRun) {
			
			alpha -= (Time.deltaTime * d / (timeRun));
			
			transform.localScale = new Vector3 (alpha, alpha, 1);
			
			yield return null;
			
		}
		
		transform.localScale = new Vector3 (scale, scale, 1);
	}

	/// <summary>
	/// After the delay, the card tilts 20° in total around transform.forward over timeRun. From the
	/// first fifth onward it also turns around transform.right at 225/timeRun degrees per second,
	/// which adds up to 180° over the remaining four fifths. Past three fifths the face parts are
	/// shown, and at the end the rotation resets to identity.
	/// </summary>
	public IEnumerator SetRotateXZ (float timeRun, float delay)
	{
		
		yield return new WaitForSeconds (delay);
		
		float time = Time.time;
		
		while (Time.time < time + timeRun) {
			
			if (Time.time > time + timeRun / 5) {
				transform.Rotate (transform.right, Time.deltaTime * 180 * 5 / 4 / (timeRun));
			}
			
			transform.Rotate (transform.forward, Time.deltaTime * 20 / (timeRun));
			
			if (Time.time > time + timeRun * 3 / 5) {
				shadow.transform.localPosition = new Vector3 (1f, -1.5f, -0.2f);
				rankLabel.gameObject.SetActive (true);
				suitSpriteSmall.gameObject.SetActive (true);
				suitSpriteBig.gameObject.SetActive (true);
				white.gameObject.SetActive (true);
			}
			
			yield return null;
			
		}
		
		transform.localRotation = Quaternion.Euler (0, 0, 0);
	}

	/// <summary>
	/// Tweens the Y Euler angle linearly to rotate. For example, from 180 to 360 over 0.3 s, d is
	/// -180, so alpha rises 600° per second. It passes 270 halfway through, where the face parts
	/// and face-up shadow are turned on.
	/// </summary>
	public IEnumerator SetRotateY (float rotate, float timeRun)
	{
		
		float time = Time.time;
		
		float alpha = transform.localRotation.eulerAngles.y;
		
		float d = alpha - rotate;
		
		while (Time.time < time + timeRun) {
			
			alpha -= (Time.deltaTime * d / (timeRun));
			
			transform.localRotation = Quaternion.Euler (transform.localRotation.eulerAngles.x, alpha, transform.localRotation.eulerAngles.z);
			
			if (alpha > 270) {
				shadow.transform.localPosition = new Vector3 (1f, -1.5f, -0.2f);
				rankLabel.gameObject.SetActive (true);
				suitSpriteSmall.gameObject.SetActive (true);
				suitSpriteBig.gameObject.SetActive (true);
				white.gameObject.SetActive (true);
			}
			
			yield return null;
			
		}
		
		transform.localRotation = Quaternion.Euler (transform.localRotation.eulerAngles.x, rotate, transform.localRotation.eulerAngles.z);
	}

	public IEnumerator SetRotateY (float rotate, float timeRun, float delay)
	{
		// dangQuay is raised before the delay, so waiting coroutines are held through the delay,
		// the turn and the 0.4 s after it.
		dangQuay = true;

		yield return new WaitForSeconds (delay);
		
		float time = Time.time;
		
		float alpha = transform.localRotation.eulerAngles.y;
		
		float d = alpha - rotate;
		
		while (Time.time < time + timeRun) {
			
			alpha -= (Time.deltaTime * d / (timeRun));
			
			transform.localRotation = Quaternion.Euler (transform.localRotation.eulerAngles.x, alpha, transform.localRotation.eulerAngles.z);
			
			if (alpha > 270) {
				shadow.transform.localPosition = new Vector3 (1f, -1.5f, -0.2f);
				rankLabel.gameObject.SetActive (true);
				suitSpriteSmall.gameObject.SetActive (true);
				suitSpriteBig.gameObject.SetActive (true);
				white.gameObject.SetActive (true);
			}
			
			yield return null;
			
		}
		
		transform.localRotation = Quaternion.Euler (transform.localRotation.eulerAngles.x, rotate, transform.localRotation.eulerAngles.z);
		
		yield return new WaitForSeconds (0.4f);
		
		dangQuay = false;
	}

	/// <summary>
	/// Same linear tween on the Z Euler angle, with no change to the face or shadow.
	/// </summary>
	public IEnumerator SetRotateZ (float rotate, float timeRun)
	{
		
		float time = Time.time;
		
		float alpha = transform.localRotation.eulerAngles.z;
		
		float d = alpha - rotate;
		
		while (Time.time < time + timeRun) {
			
			alpha -= (Time.deltaTime * d / (timeRun));
			
			transform.localRotation = Quaternion.Euler (transform.localRotation.eulerAngles.x, transform.localRotation.eulerAngles.y, alpha);
			
			yield return null;
			
		}
		
		transform.localRotation = Quaternion.Euler (transform.localRotation.eulerAngles.x, transform.localRotation.eulerAngles.y, rotate);
	}

	public IEnumerator SetRotateZ (float rotate, float timeRun, float delay)
	{
		yield return new WaitForSeconds (delay);
		
		float time = Time.time;
		
		float alpha = transform.localRotation.eulerAngles.z;
		
		float d = alpha - rotate;
		
		while (Time.time < time + timeRun) {
			
			alpha -= (Time.deltaTime * d / (timeRun));
			
			transform.localRotation = Quaternion.Euler (transform.localRotation.eulerAngles.x, transform.localRotation.eulerAngles.y, alpha);
			
			yield return null;
			
		}
		
		transform.localRotation = Quaternion.Euler (transform.localRotation.eulerAngles.x, transform.localRotation.eulerAngles.y, rotate);
	}

	/// <summary>
	/// Clears the Z tilt, shows the face and tweens Y to 360 over 0.03 s.
	/// </summary>
	void QuayNot ()
	{
		transform.localRotation = Quaternion.Euler (transform.localRotation.eulerAngles.x, transform.localRotation.eulerAngles.y, 0);
		shadow.transform.localPosition = new Vector3 (1f, -1.5f, -0.2f);
		iTween.RotateTo(gameObject,iTween.Hash("y",360,"time",0.03f,"easeType",iTween.EaseType.easeInQuad));
		rankLabel.gameObject.SetActive (true);
		suitSpriteSmall.gameObject.SetActive (true);
		suitSpriteBig.gameObject.SetActive (true);
		white.gameObject.SetActive (true);
	}
	
	
	/// <summary>
	/// setCardGrey and setCardSpecial reuse the same spriteSpecial overlay with different sprites,
	/// at half and full alpha; turnOffState hides it.
	/// </summary>
	public void setCardGrey(){
		spriteSpecial.gameObject.SetActive (true);
		spriteSpecial.SetSprite ("bai_matTruoc");
		spriteSpecial.color = new Color(spriteSpecial.color.r,spriteSpecial.color.g,spriteSpecial.color.b,0.5f);
	}
	
	public void setCardSpecial(){
		spriteSpecial.gameObject.SetActive (true);
		spriteSpecial.SetSprite ("TinhA");
		spriteSpecial.color = new Color(spriteSpecial.color.r,spriteSpecial.color.g,spriteSpecial.color.b,1);
	}
	
	public void turnOffState(){
		spriteSpecial.gameObject.SetActive (false);
	}
}
