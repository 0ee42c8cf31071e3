/// <summary>
/// Packet that extends ToC_PACKETBASE with a single rideCode.
/// </summary>
public class ToC_RIDEEVOLUTION : ToC_PACKETBASE
{
	public string rideCode;
}
