/// <summary>
/// Packet derived from ToS_PACKETBASE that carries reqEquip, bossType and partsInfo.
/// </summary>
public class ToS_TEAM_SET_OPTS : ToS_PACKETBASE
{
	public int reqEquip;
	public string bossType;
	public string partsInfo;
}
