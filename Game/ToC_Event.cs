/// <summary>
/// Packet that extends ToC_PACKETBASE with an eventId string and an integer eventVal.
/// </summary>
public class ToC_EVENT : ToC_PACKETBASE
{
	public string eventId;
	public int eventVal;
}
