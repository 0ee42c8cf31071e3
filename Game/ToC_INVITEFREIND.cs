/// <summary>
/// Packet that extends ToC_PACKETBASE with invite message text, a template id, a count and reward
/// type.
/// </summary>
public class ToC_INVITEFREIND : ToC_PACKETBASE
{
	public string msgText;
	public int msgTemplateId;
	public int invitedCount;
	public int inviteRewardType;
	public string invitePopupText;
}
