using System.Security.Cryptography;
using SimpleJSON;
using UnityEngine;
using tofu.god.model;
using ADSNetwork;
using ConnectSDKHelper;

public class ItemDotGame : MonoBehaviour
{
	public tk2dSprite dot;

	public ItemDotGame ()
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

	public void SetDotActive (bool isActive)
	{
		if (isActive) {
			dot.SetSprite ("cham_vang");
		} else {
			dot.SetSprite ("cham_do");
		}
	}
}
