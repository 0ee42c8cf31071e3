/// <summary>
/// Packet that extends ToC_PACKETBASE with a single rideCode string.
/// </summary>
public class ToC_BUY_BGRADE_RIDE : ToC_PACKETBASE
{
	public string rideCode;
}
