/*
 * Lucky-spin popup. On start it turns on the lock and asks for the spin list, and
 * ReceiveLuckySpinList turns the lock off and stores the free spin count. Spin sends one request
 * at a time, guarded by spinning. ReceiveLuckySpin clears that guard and, on success, counts one
 * spin down, shows the prize text and refreshes the lobby gold when the lobby is the current
 * screen.
 */
using UnityEngine;

public class LuckyPopup : MonoBehaviour
{
	private static LuckyPopup instance;

	public static LuckyPopup Instance {
		get {
			return instance;
		}
	}

	public tk2dTextMesh txtFree;
	public tk2dTextMesh txtPrize;
	private int freeSpin;
	private bool spinning;

	void Awake ()
	{
		if (instance != null)
			GameObject.Destroy (instance.gameObject);
		instance = this;
	}

	void Start ()
	{
		LockScene.Instance.gameObject.SetActive (true);
		ClientRequest.SendLuckySpinList ();
	}

	void OnDestroy ()
	{
		if (instance == this)
			instance = null;
	}

	public void ReceiveLuckySpinList (int freeLuckySpin)
	{
		LockScene.Instance.gameObject.SetActive (false);
		freeSpin = freeLuckySpin;
		txtFree.text = LanguageManager.GetText ("lucky01") + freeSpin;
	}

	public void Spin ()
	{
		// spinning stays true until ReceiveLuckySpin runs, so repeated taps send no second request
		// before a reply.
		if (spinning)
			return;
		if (freeSpin <= 0) {
			Toat.Instance.ShowToat (LanguageManager.GetText ("lucky02"));
			return;
		}
		spinning = true;
		txtPrize.text = string.Empty;
		ClientRequest.SendLuckySpin ();
	}

	public void ReceiveLuckySpin (int isSuccess, int indexLuckySpin)
	{
		spinning = false;
		// Any isSuccess other than 1 leaves freeSpin unchanged and only shows the lucky02 toast.
		if (isSuccess != 1) {
			Toat.Instance.ShowToat (LanguageManager.GetText ("lucky02"));
			return;
		}
		freeSpin--;
		txtFree.text = LanguageManager.GetText ("lucky01") + freeSpin;
		txtPrize.text = LanguageManager.GetText ("lucky03") + LanguageManager.GetText ("luckyprize" + indexLuckySpin);
		if (LockScene.currentScreen.Equals ("ListGameScreen") && ListGameScreen.Instance != null) {
			ListGameScreen.Instance.UpdateGold ();
		}
	}

	public void Close ()
	{
		Destroy (gameObject);
		// Gold is refreshed on close too, so the lobby shows the balance after any spins.
		if (LockScene.currentScreen.Equals ("ListGameScreen") && ListGameScreen.Instance != null) {
			ListGameScreen.Instance.UpdateGold ();
		}
	}
}
