/// <summary>
/// Carries three flags as strings rather than booleans: notify, at-night and ad-message.
/// </summary>
public class ToC_SET_NOTIMSG : ToC_PACKETBASE
{
	public string				notifyYn;
	public string				atNightYn;
	public string				adMsgYn;
}
