/// <summary>
/// Packet that extends ToC_PACKETBASE with a zoneCode and an array of P_RewardType.
/// </summary>
public class ToC_FINISHEXPLOREZONE : ToC_PACKETBASE
{
	public string zoneCode;
	public P_RewardType[] rewards;
}
