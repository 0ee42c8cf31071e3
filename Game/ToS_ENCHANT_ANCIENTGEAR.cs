/// <summary>
/// Packet derived from ToS_PACKETBASE that carries target and material ids.
/// </summary>
public class ToS_ENCHANT_ANCIENTGEAR : ToS_PACKETBASE
{
	public string targetAgId;
	public string materialAgId;
}
