/// <summary>
/// Packet derived from ToS_PACKETBASE that carries an optionId and an integer onOff.
/// </summary>
public class ToS_SETGAMEOPTION : ToS_PACKETBASE
{
	public string optionId;
	public int onOff;
}
