/// <summary>
/// Packet that extends ToC_PACKETBASE with a string array of candidate perk codes.
/// </summary>
public class ToC_GETPETPERKCANDIDATE : ToC_PACKETBASE
{
	public string[] candidatePerkCodeList;
}
