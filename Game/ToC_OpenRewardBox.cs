/// <summary>
/// Packet that extends ToC_PACKETBASE with one reward string.
/// </summary>
public class ToC_OPENREWARDBOX : ToC_PACKETBASE
{
	public string reward;
}
