/// <summary>
/// Packet that extends ToC_PACKETBASE with an alert code, popup, message text and template id.
/// </summary>
public class ToC_SYSTEMALERT : ToC_PACKETBASE
{
	public string systemAlertCode;
	public string msgPopup;
	public string msgText;
	public int msgTemplateId;
}
