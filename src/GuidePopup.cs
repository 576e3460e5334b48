/*
 * Shows game guides: a menu with one toggle button per topic and a scrollable text area for the
 * chosen topic. Start locks the scene and requests the guides, and ReceiveListGuide unlocks it,
 * stores them and builds the menu. The menu selects the first topic. Touching a topic calls
 * TouchGuideIndex with its 1-based number. The guide list is static, so it is shared by every
 * instance and outlives the popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using tofu.god.model;

public class GuidePopup : MonoBehaviour {
	private static GuidePopup instance;
	/// <summary>
	/// Static storage: kept after the popup is destroyed and replaced on each ReceiveListGuide.
	/// </summary>
	public static List<Guide> listGuides = new List<Guide> ();
	
	public tk2dTextMesh txtContentGuide;
	public tk2dTextMesh txtTitle;
	public tk2dUIScrollableArea autoScrollableArea;
	public tk2dUIScrollableArea menuScrollableArea;
	public tk2dUILayout itemGuidePrefab;
	public tk2dUIToggleButtonGroup radioGroup;
	public static GuidePopup Instance{ 
		get{ 
			return instance;
		}
	}
	// Use this for initialization
	void Awake(){
		if (instance != null) {
			Destroy (instance.gameObject);
		}
		instance = this;
	}
	
	void Start () {
		LockScene.Instance.gameObject.SetActive (true);
		ClientRequest.sendGuide ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void TouchGuideIndex(int indexGuide){
		Debug.Log("TouchGuideIndex:"+indexGuide);
		// The index is 1-based to match the numbers given by SetGuide(i + 1), so topic 1 reads
		// listGuides[0].
		InitGuide (listGuides[indexGuide - 1].title, listGuides[indexGuide - 1].content);
	}

	public void InitGuide (string _title, string _content)
	{
		txtTitle.text = "" + _title;
		autoScrollableArea.ContentLayoutContainer.layoutItems.RemoveRange (0, autoScrollableArea.ContentLayoutContainer.ItemCount);
		txtContentGuide.text = "" + _content;
		StartCoroutine (ContentLength ());
	}

	private IEnumerator ContentLength ()
	{
		// Waits 0.1 s so the new text has its size before it is measured, then pads the length by
		// 2% and scrolls back to the top.
		yield return new WaitForSeconds (0.1f);
		autoScrollableArea.ContentLength = autoScrollableArea.MeasureContentLength () * 1.02f;
		autoScrollableArea.Value = 0;
		yield return null;
	}
	
	private void Close ()
	{
		SoundManager.Instance.close ();
		iTween.MoveTo (this.gameObject, iTween.Hash ("y", 1000, "time", 0.3f, "easeType", iTween.EaseType.easeInQuad, "onComplete", "CloseEnd"));
	}
	
	private void CloseEnd ()
	{
		Destroy (this.gameObject);
	}

	public void InitMenuGuide ()
	{

		foreach (Transform child in menuScrollableArea.ContentLayoutContainer.transform) {
			Destroy(child.gameObject);
		}

		for (int i = 0; i < listGuides.Count; i++) {
			Vector3 v_ri = itemGuidePrefab.transform.position;
			v_ri.z = autoScrollableArea.ContentLayoutContainer.transform.position.z;
			itemGuidePrefab.transform.position = v_ri;
			tk2dUILayout itemLayout = Instantiate (itemGuidePrefab);
			Transform itemLayoutTransform = itemLayout.transform;
			ItemGuide _item = itemLayoutTransform.gameObject.GetComponent<ItemGuide> ();
			_item.SetGuide (i + 1, listGuides[i].k);
			menuScrollableArea.ContentLayoutContainer.AddLayoutAtIndex (itemLayout,tk2dUILayoutItem.FixedSizeLayoutItem (), menuScrollableArea.ContentLayoutContainer.ItemCount);
			// The group's button array grows by one each pass and is passed back in, so the group
			// holds one toggle per guide in menu order.
			tk2dUIToggleButton [] newButtons = radioGroup.ToggleBtns;
			System.Array.Resize<tk2dUIToggleButton> (ref newButtons, newButtons.Length + 1);
			newButtons [newButtons.Length - 1] = itemLayout.GetComponent<tk2dUIToggleButton> ();
			radioGroup.AddNewToggleButtons (newButtons);
		}
		// Requires at least one guide, since the first entry is shown right away.
		radioGroup.SelectedIndex = 0;
		InitGuide (listGuides[0].title, listGuides[0].content);
	}

	public void ReceiveListGuide(List<Guide> _listGuide)
	{
		LockScene.Instance.gameObject.SetActive (false);
		if (listGuides.Count > 0) {
			listGuides.Clear();
		}
		listGuides.AddRange(_listGuide);
		InitMenuGuide ();
	}

	public void TouchScrollMenu ()
	{
		// Each touch scrolls 0.3 further: 0, 0.3, 0.6, 0.9. At 0.9, 0.9 + 0.1 is not below 1, so
		// Value is set to 3.
		if (menuScrollableArea.Value + 0.1 < 1) {
			menuScrollableArea.Value += 0.3f;
		}else{
			menuScrollableArea.Value = 3;
		}
	}
}
