/// <summary>
/// Two standalone classes, not derived from ToC_PACKETBASE. Each declares its own cmd field plus
/// several URLs and identifiers.
/// </summary>
public class ToC_START
{
	public string cmd;
	public string noticeMode;
	public string noticeMsg;
	public string noticeUrl;
	public string authUrl;
	public string ccs;
	public string guestId;
	public string resUrl;
}

public class ToC_AUTH
{
	public string cmd;
	public string gameUrl;

	public string accessToken;
	public string valvotoPlatformViewUrl;
}
