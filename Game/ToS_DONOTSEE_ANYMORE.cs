/// <summary>
/// Packet derived from ToS_PACKETBASE that carries a popupId and an integer popupVal.
/// </summary>
public class ToS_DONOTSEE_ANYMORE : ToS_PACKETBASE
{
	public string popupId;
	public int popupVal;
}
