/// <summary>
/// Packet derived from ToS_PACKETBASE that carries a couponNumber string.
/// </summary>
public class ToS_COUPON_REWARD : ToS_PACKETBASE
{
	public string couponNumber;
}
