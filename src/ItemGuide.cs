/*
 * A guide list entry that keeps its position and passes it to GuidePopup when touched.
 */
using UnityEngine;

public class ItemGuide : MonoBehaviour
{
	public int index;
	public tk2dTextMesh txtName;

	public void SetGuide (int _index, string guide)
	{
		index = _index;
		txtName.text = guide;
	}

	public void TouchGuide ()
	{
		GuidePopup.Instance.TouchGuideIndex (index);
	}
}
