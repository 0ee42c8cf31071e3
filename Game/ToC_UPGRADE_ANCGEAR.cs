/// <summary>
/// Carries characterType and agId, mirroring the weapon fields of ToC_EQUIPWEAPON.
/// </summary>
public class ToC_EQUIP_ANCIENTGEAR : ToC_PACKETBASE
{
	public string characterType;
	public string agId;
}

public class ToC_ENCHANT_ANCIENTGEAR : ToC_PACKETBASE
{
	public string targetAgId;
	public string materialAgId;
}

/// <summary>
/// Holds all target ids in one string.
/// </summary>
public class ToC_SELL_ANCIENTGEAR : ToC_PACKETBASE
{
	public string targetAgIds;
}

public class ToC_COUPON_REWARD : ToC_PACKETBASE
{

}
