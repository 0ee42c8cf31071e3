/// <summary>
/// Packet that extends ToC_PACKETBASE with a single msgBlock string.
/// </summary>
public class ToC_MSGBLOCKTOGGLE : ToC_PACKETBASE
{
	public string msgBlock;
}
