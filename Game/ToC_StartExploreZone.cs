/// <summary>
/// Packet that extends ToC_PACKETBASE with one zoneCode.
/// </summary>
public class ToC_STARTEXPLOREZONE : ToC_PACKETBASE
{
	public string zoneCode;
}
