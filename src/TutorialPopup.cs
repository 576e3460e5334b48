/*
 * Shows the GameObjects in listObjectTuts one at a time, starting from the first when the popup
 * starts. Awake keeps one static instance, destroying any earlier popup's GameObject.
 */
using UnityEngine;

public class TutorialPopup : MonoBehaviour {
	public static TutorialPopup instance;
	public GameObject[] listObjectTuts;
	private int indexTut;
	// Use this for initialization
	void Start () {
		indexTut = 0;
		ShowTut();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ShowTut()
	{
		DisableAllObjectTut();
		listObjectTuts[indexTut].SetActive(true);
	}

	public void DisableAllObjectTut()
	{
		for (int i = 0; i < listObjectTuts.Length; i++)
		{

			listObjectTuts[i].SetActive(false);
		}
	}

	public void TouchNext()
	{
		// Past the last page, next closes the popup, which shows the list screen's notifications
		// and destroys this GameObject.
		if (indexTut < listObjectTuts.Length - 1)
		{
			indexTut++;
			ShowTut();
		}
		else
		{
			TouchClose();
		}
	}

	public void TouchClose()
	{
		ListGameScreen.Instance.showGroupNotification();
		Destroy(gameObject);
	}

	#region Getters and Setters
	public static TutorialPopup Instance
	{
		get
		{
			return instance;
		}
	}
	#endregion
	
	
	void Awake()
	{
		if (instance != null)
			Destroy(instance.gameObject);
		
		instance = this;
	}
}
