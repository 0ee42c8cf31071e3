/// <summary>
/// Same shape as ToC_SUMMONPET: ToC_PACKETBASE plus a newPetIds array.
/// </summary>
public class ToC_SUMMONPETWITHTICKET : ToC_PACKETBASE
{
	public string[] newPetIds;
}
