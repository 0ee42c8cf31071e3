/// <summary>
/// Packet that extends ToC_PACKETBASE with the newPetPerkID string.
/// </summary>
public class ToC_SELECTPETPERKCANDIDATE : ToC_PACKETBASE
{
	public string newPetPerkID;
}
