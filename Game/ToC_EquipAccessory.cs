/// <summary>
/// Packet that extends ToC_PACKETBASE with characterType and acceessoryId strings.
/// </summary>
public class ToC_EQUIPACCESSORY : ToC_PACKETBASE
{
	public string characterType;
	public string acceessoryId;
}
