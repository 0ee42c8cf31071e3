/// <summary>
/// Packet that extends ToC_PACKETBASE with mode and newPetId strings.
/// </summary>
public class ToC_BUYPET : ToC_PACKETBASE
{
	public string mode;
	public string newPetId;
}
