/// <summary>
/// Packet derived from ToS_PACKETBASE whose target ids are one string, not an array.
/// </summary>
public class ToS_SELL_ANCIENTGEAR : ToS_PACKETBASE
{
	public string targetAgIds;
}
