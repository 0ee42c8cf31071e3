/// <summary>
/// Packet that extends ToC_PACKETBASE with type, relicType and relicId strings.
/// </summary>
public class ToC_BUYRELIC : ToC_PACKETBASE
{
	public string type;
	public string relicType;
	public string relicId;
}
