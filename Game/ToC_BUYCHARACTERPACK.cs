/// <summary>
/// Packet that extends ToC_PACKETBASE with a string array of characters.
/// </summary>
public class ToC_BUYCHARACTERPACK : ToC_PACKETBASE
{
	public string[] characters;
}
