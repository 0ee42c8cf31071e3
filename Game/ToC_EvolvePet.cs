/// <summary>
/// Packet that extends ToC_PACKETBASE with a single newPetId.
/// </summary>
public class ToC_EVOLVEPET : ToC_PACKETBASE
{
	public string newPetId;
}
