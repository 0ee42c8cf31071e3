/// <summary>
/// Packet that extends ToC_PACKETBASE with characterType and runeStoneId strings.
/// </summary>
public class ToC_EQUIPRUNESTONE : ToC_PACKETBASE
{
	public string characterType;
	public string runeStoneId;
}
