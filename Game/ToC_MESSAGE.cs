/// <summary>
/// Holds friend ids, a message code, text and template, send timing, a remaining count and an array
/// of friend ids.
/// </summary>
public class ToC_MULTI_WAKEUP : ToC_PACKETBASE
{
	public string				friendIds;
	public string				msgCode;
	public string				msgText;
	public int					msgTemplateId;
	public int					nextSendLifeTime;
	public int					leftMsgCount;
	public string[]				noScoreEventFriendList;
}

/// <summary>
/// Shares friendIds, msgText and msgTemplateId with ToC_MULTI_WAKEUP.
/// </summary>
public class ToC_MULTI_INVITE : ToC_PACKETBASE
{
	public string				friendIds;
	public string				msgText;
	public int					msgTemplateId;
	public int					invitedCount;
	public int					inviteRewardType;
}
