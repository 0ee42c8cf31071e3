/// <summary>
/// Packet that extends ToC_PACKETBASE with a string array of petCodes.
/// </summary>
public class ToC_PETCATALOGUE : ToC_PACKETBASE
{
	public string[] petCodes;
}
