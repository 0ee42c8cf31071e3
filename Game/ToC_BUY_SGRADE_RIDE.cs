/// <summary>
/// Same shape as ToC_BUY_BGRADE_RIDE: ToC_PACKETBASE plus one rideCode.
/// </summary>
public class ToC_BUY_SGRADE_RIDE : ToC_PACKETBASE
{
	public string rideCode;
}
