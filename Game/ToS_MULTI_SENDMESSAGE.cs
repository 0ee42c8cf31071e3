/// <summary>
/// Packet derived from ToS_PACKETBASE that carries a string array of friendIds.
/// </summary>
public class ToS_MULTI_SENDMESSAGE : ToS_PACKETBASE
{
	public string[] friendIds;
}
