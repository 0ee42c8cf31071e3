/// <summary>
/// Packet that extends ToC_PACKETBASE with a single status string.
/// </summary>
public class ToC_CHECKRUBYPRICE : ToC_PACKETBASE
{
	public string status;
}
