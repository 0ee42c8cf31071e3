/// <summary>
/// Packet that extends ToC_PACKETBASE with the petId string.
/// </summary>
public class ToC_COLLECTPETPRODUCT : ToC_PACKETBASE
{
	public string petId;
}
