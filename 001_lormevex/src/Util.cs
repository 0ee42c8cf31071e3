// Util: small helpers of the game's screens (RewardIcon, UIPreviewPanel).
public static class Util
{
	/// <summary>
	/// The number a server text holds, 0 when it holds none (null, empty or not a number).
	/// </summary>
	public static int GetInt(string value)
	{
		int result;
		if (string.IsNullOrEmpty(value) || !int.TryParse(value.Trim(), out result))
			return 0;
		return result;
	}
}
