/// <summary>
/// Packet that extends ToC_PACKETBASE with main, material and new pet ids plus useItem.
/// </summary>
public class ToC_COMBINEPET : ToC_PACKETBASE
{
	public string mainPetId;
	public string materialPetId;
	public string useItem;
	public string newPetId;
}
