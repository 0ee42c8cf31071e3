/// <summary>
/// Small helpers of the UI.
/// </summary>
public static class Util
{
	/// <summary>
	/// The number in a server string, or 0 when it is empty or not a number ("12" gives 12, "" and
	/// "x" give 0).
	/// </summary>
	public static int GetInt(string value)
	{
		int result;
		if (string.IsNullOrEmpty(value) || !int.TryParse(value.Trim(), out result))
		{
			return 0;
		}
		return result;
	}
}
