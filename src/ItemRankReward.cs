/*
 * Reward row filled either from a config pair, with k as the position text and v cast to long as
 * the amount, or from a gift with its list index as the position.
 */
using UnityEngine;
using tofu.god.model;

public class ItemRankReward : MonoBehaviour
{
	public tk2dTextMesh txtPosition;
	public tk2dTextMesh txtReward;

	public void SetConfigRankReward (int index, ConfigRankReward config)
	{
		txtPosition.text = config.k;
		txtReward.text = Config.FormatGold ((long)config.v);
	}

	public void SetGift (int index, Gift gift)
	{
		txtPosition.text = string.Empty + index;
		txtReward.text = Config.FormatGold (gift.amount);
	}
}
