/// <summary>
/// Packet that extends ToC_PACKETBASE with a single zoneCode.
/// </summary>
public class ToC_UNLOCKSTONEZONE : ToC_PACKETBASE
{
	public string zoneCode;
}
