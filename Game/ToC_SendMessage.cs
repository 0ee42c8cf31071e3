/// <summary>
/// Packet holding message details, a template id, the next send time, the remaining count and an
/// event friend list.
/// </summary>
public class ToC_SENDMESSAGE : ToC_PACKETBASE
{
	public string friendId;
	public string type;
	public string msgCode;
	public string msgText;
	public int msgTemplateId;

	public int nextSendLifeTime;
	public int leftMsgCount;

	public string[] noScoreEventFriendList;
}
