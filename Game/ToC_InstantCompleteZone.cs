/// <summary>
/// Packet that extends ToC_PACKETBASE with a zoneCode and an integer useGold.
/// </summary>
public class ToC_INSTANTCOMPLETEZONE : ToC_PACKETBASE
{
	public string zoneCode;
	public int useGold;
}
