/// <summary>
/// Packet that extends ToC_PACKETBASE with a string array of newCharIds.
/// </summary>
public class ToC_PICKCHARWITHTICKET : ToC_PACKETBASE
{
	public string[] newCharIds;
}
