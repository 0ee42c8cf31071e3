/// <summary>
/// Packet that extends ToC_PACKETBASE with an integer acquiredPowder count.
/// </summary>
public class ToC_ACCESSORYTOPOWDER : ToC_PACKETBASE
{
	public int acquiredPowder;
}
