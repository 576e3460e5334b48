using UnityEngine;
using tofu.god.model;

public class ItemRankReward : MonoBehaviour
{
	public void SetConfigRankReward (int index, ConfigRankReward config)
	{
	}

	public void SetGift (int index, Gift gift)
	{
	}
}
