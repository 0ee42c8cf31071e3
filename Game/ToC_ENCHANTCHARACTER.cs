/// <summary>
/// Packet that extends ToC_PACKETBASE with a main index and an array of material indexes.
/// </summary>
public class ToC_ENCHANTCHARACTER : ToC_PACKETBASE
{
	public string mainCharacterIdx;
	public string[] materialCharacterIdx;
}
