/// <summary>
/// Packet that extends ToC_PACKETBASE with a single characterIdx string.
/// </summary>
public class ToC_SELL_CHARACTER : ToC_PACKETBASE
{
	public string characterIdx;
}
