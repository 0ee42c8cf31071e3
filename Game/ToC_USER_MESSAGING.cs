/// <summary>
/// Holds the successful ids, a message code, text and template, the next send time and a remaining
/// count.
/// </summary>
public class ToC_MULTI_SENDMESSAGE : ToC_PACKETBASE
{
	public string[]				successIds;
	public string				msgCode;
	public string				msgText;
	public int					msgTemplateId;
	public int					nextSendLifeTime;
	public int					leftMsgCount;
}

public class ToC_DONOTSEE_ANYMORE : ToC_PACKETBASE
{
	public string popupId;
}

/// <summary>
/// Has the same single popupId field as ToC_DONOTSEE_ANYMORE.
/// </summary>
public class ToC_DONOTSEE_TODAY : ToC_PACKETBASE
{
	public string popupId;
}

public class ToC_SETGAMEOPTION : ToC_PACKETBASE
{
}
