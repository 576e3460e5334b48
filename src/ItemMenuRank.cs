using UnityEngine;
using tofu.god.model;

public class ItemMenuRank : MonoBehaviour
{
	public void SetEventRank (EventRank eventRank)
	{
	}

	public void TouchRank ()
	{
	}
}
