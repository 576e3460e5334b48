using UnityEngine;

public class LuckyPopup : MonoBehaviour
{
	private static LuckyPopup instance;

	public static LuckyPopup Instance {
		get {
			return instance;
		}
	}

	void Awake ()
	{
		if (instance != null)
			GameObject.Destroy (instance.gameObject);
		instance = this;
	}

	void OnDestroy ()
	{
		instance = null;
	}

	public void ReceiveLuckySpinList (int freeLuckySpin)
	{
	}

	public void ReceiveLuckySpin (int isSuccess, int indexLuckySpin)
	{
	}
}
