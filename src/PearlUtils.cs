/*
 * Builds sprite names from values. An item and amount give a prefix and tier: GEM with 250000
 * gives "g_7". A percent picks a bar color name.
 */
using tofu.god.model;

public static class PearlUtils
{
	public static string GetNameImageOfTheCao (int itemId, long amount)
	{
		return (itemId == Gift.GEM ? "g_" : "c_") + (amount >= 1000000 ? 10 : amount >= 100000 ? 7 : amount >= 10000 ? 5 : 1);
	}

	public static string getBarSelectedColorName (float percent)
	{
		return percent < 0.5f ? "bar_xanh" : percent < 0.9f ? "bar_vang" : "bar_do";
	}
}
