/// <summary>
/// Packet derived from ToS_PACKETBASE that carries one rankSkinId string.
/// </summary>
public class ToS_EQUIP_RANKSKIN : ToS_PACKETBASE
{
	public string rankSkinId;
}
