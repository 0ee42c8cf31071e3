/// <summary>
/// Packet derived from ToS_PACKETBASE that carries one teamId string.
/// </summary>
public class ToS_CHOOSE_TEAM : ToS_PACKETBASE
{
	public string teamId;
}
