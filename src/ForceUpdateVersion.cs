/*
 * Shows a force-update message in a text label, and opens the configured update link in the
 * platform browser when the player chooses to update.
 */
using System.Security.Cryptography;
using SimpleJSON;
using UnityEngine;
using tofu.god.model;
using ADSNetwork;
using ConnectSDKHelper;


public class ForceUpdateVersion : MonoBehaviour
{
	public tk2dTextMesh txtInfo;

	public ForceUpdateVersion ()
	{
	}

	// Use this for initialization
	void Start ()
	{
	}
	void Update ()
	{
	}
	public void gotoUpdate ()
	{
	
		Application.OpenURL (Config.linkUpdateUrl);
	}

	public void showUpdate (string messFU)
	{
		txtInfo.text = "" + messFU;
	}
}
