/// <summary>
/// Packet derived from ToS_PACKETBASE that carries characterType and agId strings.
/// </summary>
public class ToS_EQUIP_ANCIENTGEAR : ToS_PACKETBASE
{
	public string characterType;
	public string agId;
}
