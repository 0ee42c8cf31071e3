/// <summary>
/// Packet that extends ToC_PACKETBASE with a string array of newPetIds.
/// </summary>
public class ToC_SUMMONPET : ToC_PACKETBASE
{
	public string[] newPetIds;
}
