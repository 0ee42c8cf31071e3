/// <summary>
/// Packet that extends ToC_PACKETBASE with rideCode and an integer useGold.
/// </summary>
public class ToC_RIDELEVELUP : ToC_PACKETBASE
{
	public string rideCode;
	public int useGold;
}
