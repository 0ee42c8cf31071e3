/// <summary>
/// Packet that extends ToC_PACKETBASE with paid info and gift arrays plus message text.
/// </summary>
public class ToC_REFRESHGOLD : ToC_PACKETBASE
{
	public string[] paidInfoList;
	public string[] giftToIdList;
	public string msgText;
	public int msgTemplateId;
}
