/*
 * Scrolls a line of announcements across the table. StartAnnounecement stores the message list in
 * a static field and records the start time; ResetAnnounecement joins the messages that have not
 * expired, measures the text and tweens it left with iTween, and iTween calls it again on
 * completion, so it loops. The list is static, so a newly loaded instance restarts scrolling in
 * Start.
 */
using UnityEngine;
using System.Collections.Generic;
using tofu.god.model;

/// <summary>
/// script for announcement on board table
/// </summary>
public class Announecement : MonoBehaviour {
    public tk2dTextMesh txtAnnounecement;

    private static Announecement instance;

	public static Announecement Instance {
		get {return instance;}    
	}
	private static List<AnnouncementModel> listAnnouncement;
	private float timeStart;

    void Awake()
    {
        if (instance != null)
        {
            GameObject.Destroy(instance.gameObject);
        }
        instance = this;
    }
	
	void Start () {
		if(listAnnouncement != null && listAnnouncement.Count >= 0) {
			timeStart  = Time.time;
			txtAnnounecement.text = string.Empty;
			ResetAnnounecement ();
		}
	}
	
	
	void Update () {
	
	}

	public void StartAnnounecement(List<AnnouncementModel> _listAnnouncement) {
		listAnnouncement = _listAnnouncement;
		timeStart  = Time.time;
		txtAnnounecement.text = string.Empty;
		ResetAnnounecement ();
	}

	public void ResetAnnounecement() {
		txtAnnounecement.gameObject.transform.localPosition = new Vector3(450, -3f,-2 );
		txtAnnounecement.text = string.Empty;
		List<int> listIOSLocked = ConfigKeyInfo.getIOSLockVersion ();
		// If the iOS lock list contains 212, a fixed message replaces the announcements.
		if (!listIOSLocked.Contains (212)) {
			for (int i=0; i<listAnnouncement.Count; i++) {
					// timetoEnd is divided by 1000 and counted from timeStart: 30000 keeps a
					// message for 30 seconds.
					if(Time.time <= timeStart + listAnnouncement [i].timetoEnd/1000L){
						txtAnnounecement.text += listAnnouncement [i].message + "                    ";
					}
			}
		} else {
			txtAnnounecement.text = "Chúc các bạn may mắn.";
		}
		float length = Config.GetWidthString(txtAnnounecement.text,txtAnnounecement);
		Debug.Log ("ResetAnnounecement:" + length);
		// Moves from x 450 to −700 − length at 100 units per second: a length of 300 gives a
		// target of −1000 and a time of 14.5 s, then the method runs again.
		iTween.MoveTo (txtAnnounecement.gameObject, iTween.Hash ("x", -700-length, "time", (length + 450+ 700) / 100, "oncomplete", "ResetAnnounecement", "oncompletetarget", gameObject, "islocal", true, "easetype", iTween.EaseType.linear));

	}
	
}
