public static class PearlUtils
{
	public static string GetNameImageOfTheCao (int itemId, long amount)
	{
		return string.Empty;
	}

	public static string getBarSelectedColorName (float percent)
	{
		return string.Empty;
	}
}
