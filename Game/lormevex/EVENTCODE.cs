namespace lormevex
{
	/// <summary>
	/// Checks the event id the server sent with an event (GAME_DATA.getEventMode).
	/// </summary>
	public static class EVENTCODE
	{
		public static bool checkEventStr(string eventId)
		{
			return !string.IsNullOrEmpty(eventId);
		}
	}
}
