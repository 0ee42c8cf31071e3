/// <summary>
/// Packet with a target id, and material ids held as one string rather than an array.
/// </summary>
public class ToC_RUNESTONELEVELUP : ToC_PACKETBASE
{
	public string targetRunestoneId;
	public string materialRunestoneIds;
}
