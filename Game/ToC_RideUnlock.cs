/// <summary>
/// Packet that extends ToC_PACKETBASE with one rideCode string.
/// </summary>
public class ToC_RIDEUNLOCK : ToC_PACKETBASE
{
	public string rideCode;
}
