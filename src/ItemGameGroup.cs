/*
 * Fills a row of two game icons. The one-domain overload hides the second slot, and the two-domain
 * overload does not turn it back on.
 */
using System.Security.Cryptography;
using SimpleJSON;
using UnityEngine;
using tofu.god.model;
using ADSNetwork;
using ConnectSDKHelper;

public class ItemGameGroup : MonoBehaviour
{
	public ItemGame game1;
	public ItemGame game2;
	
	public ItemGameGroup ()
	{
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void SetGameGroup (string domain1, string domain2)
	{
		game1.SetGame (domain1);
		game2.SetGame (domain2);
	}

	public void SetGameGroup (string domain1)
	{
		game1.SetGame (domain1);
		game2.gameObject.SetActive (false);
	}


}
