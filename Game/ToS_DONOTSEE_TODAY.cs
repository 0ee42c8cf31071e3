/// <summary>
/// Packet derived from ToS_PACKETBASE that carries only a popupId string.
/// </summary>
public class ToS_DONOTSEE_TODAY : ToS_PACKETBASE
{
	public string popupId;
}
