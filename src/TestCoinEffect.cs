/*
 * Plays a coin burst. StartCoin spawns numcoin copies of the coin object at startPos and scatters
 * each one to a random point within range of it. Each coin then flies to an endPos picked by the
 * current screen name and is destroyed when it arrives. Each stage is chained through iTween
 * oncomplete callbacks on this GameObject, and the coin travels between them in a Hashtable.
 * Meanwhile a coroutine plays a sound and, on the gem screen, refreshes gold one second later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TestCoinEffect : MonoBehaviour {

	public GameObject coin;
	/// <summary>
	/// Holds only the coins from the latest StartCoin call, because it is cleared each time;
	/// earlier coins still destroy themselves through their own callbacks.
	/// </summary>
	List<GameObject> listCoin = new List<GameObject>();
	public float range;
	public int numcoin;
	public Vector3 startPos, endPos;
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void StartCoin() 
    {
		StartCoroutine (SetSwitchGemScreen ());
		// If no screen name below matches, endPos keeps whatever value it already had, which is
		// the Inspector value on first use.
		if (LockScene.currentScreen.Equals("ListGameScreen")){
			endPos = new Vector3(-134f, -286, 100f);
		}
		else if (LockScene.currentScreen.Equals("ManageTableScreen")){
			endPos = new Vector3(82f, -310, 100f);
		}
		else if(LockScene.currentScreen.Equals("SwitchGemScreen"))
		{
			if(gameObject.name.Equals("effect coin"))
			{
				// The target moves left 14 units for each character of the shown value; for
				// example, a 5-character gold text gives x = 300 - 70 = 230.
				endPos = new Vector3(300 - 14 * SwitchGemScreen.Instance.goldvl.text.Length, -272, 100f);
			}
			else if(gameObject.name.Equals("effect gem"))
			{
				endPos = new Vector3(492.2f - 14 * SwitchGemScreen.Instance.gemvl.text.Length, -272, 100f);
			}
		}
		else 
		if(LockScene.currentScreen.Equals("TienLenMienBacScreen") ||
			LockScene.currentScreen.Equals("TienLenMienNamScreen") ||
			LockScene.currentScreen.Equals("TienLenMienNamDemLaScreen") ||
		   LockScene.currentScreen.Equals("XamScreen") ||
		   LockScene.currentScreen.Equals("TaLaScreen") ||
		   LockScene.currentScreen.Equals("XocDiaScreen"))
		{
			endPos = new Vector3(-391, -265.7f, 100f);
		}
		else if(LockScene.currentScreen.Equals("MauBinhScreen"))
		{
			endPos = new Vector3(-101f, -254f, 100f);
		}
		createListCoin (numcoin);
		for (int i = 0; i < listCoin.Count; i ++)
			explore(listCoin[i], range, i);
	}

	IEnumerator SetSwitchGemScreen()
	{
		// The sound plays at 0.1 s and the refresh happens at 1.0 s, roughly when the coins reach
		// endPos after the 0.2 s burst and the 0.5 s flight.
		yield return new WaitForSeconds (0.1f);
		SoundManager.Instance.nhanchip ();
		yield return new WaitForSeconds (0.9f);
		if (LockScene.currentScreen.Equals ("SwitchGemScreen")) {
			SwitchGemScreen.Instance.UpdateGold();
		}
	}

	private void createListCoin(int num)
	{
		listCoin.Clear ();
		for (int i = 0; i < num; i ++) {
			GameObject b = GameObject.Instantiate (coin) as GameObject;
			b.SetActive(true);
			b.transform.position = startPos;
			listCoin.Add(b);
		}
	}

	private void explore(GameObject target, float range, int delay)
	{
		float x = Random.Range (-range, range);
		// Bounding y by the circle keeps the offset inside radius range; for example, range 50 and
		// x 30 give ymax 40.
		float ymax = Mathf.Sqrt (range * range - x * x);
		float y = Random.Range (-ymax, ymax);
		Hashtable hash = new Hashtable ();
		hash.Add ("GameObject", target);
		hash.Add ("delay", delay);
		// The index-based delay staggers the coins 0.01 s apart. The oncomplete strings must match
		// method names on this GameObject for the chain to continue.
		iTween.MoveTo(target, iTween.Hash("x", startPos.x + x
			,"y", startPos.y + y
		    , "time", 0.2f, "delay", 0.01f * delay
		    , "oncomplete", "moveto"
		    , "oncompletetarget", this.gameObject
		    , "oncompleteparams", hash
		    , "easeType", iTween.EaseType.easeOutQuad));
	}

	private void moveto(object ht)
	{
		Hashtable hash = (Hashtable)ht;
		GameObject g = (GameObject)hash ["GameObject"];
		// Each landing point is jittered by up to 10 units in x and y so the coins don't stack on
		// one spot.
		Vector3 temp = new Vector3 (Random.Range (endPos.x - 10f, endPos.x + 10f), Random.Range (endPos.y - 10f, endPos.y + 10f), endPos.z);
		iTween.MoveTo(g, iTween.Hash("position", temp
			, "time", 0.5f, "easeType", iTween.EaseType.easeInSine,
            "oncomplete", "DestroyCoin",
            "oncompletetarget", this.gameObject,
		    "oncompleteparams", hash));
	}

    public void DestroyCoin(object ht)
    {
		Hashtable hash = (Hashtable)ht;
		GameObject g = (GameObject)hash ["GameObject"];
        Destroy(g);
    }
}
