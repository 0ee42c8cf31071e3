/// <summary>
/// Packet derived from ToS_PACKETBASE that carries a single teamId string.
/// </summary>
public class ToS_TEAM_TOP10 : ToS_PACKETBASE
{
	public string teamId;
}
