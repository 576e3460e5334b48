/*
 * Rank menu button. An event rank asks RankPopup for itself by name, with its description and
 * whether its reward text is non-empty. Without one, the rankName field is asked for as a plain
 * rank.
 */
using UnityEngine;
using tofu.god.model;

public class ItemMenuRank : MonoBehaviour
{
	public EventRank eventRank;
	public string rankName;
	public tk2dTextMesh txtName;

	public void SetEventRank (EventRank _eventRank)
	{
		eventRank = _eventRank;
		txtName.text = eventRank.name;
	}

	public void TouchRank ()
	{
		if (eventRank != null) {
			RankPopup.Instance.requestRank (eventRank.name, true, eventRank.description, !eventRank.reward.Equals (string.Empty));
		} else {
			RankPopup.Instance.requestRank (rankName, false, string.Empty, false);
		}
	}
}
