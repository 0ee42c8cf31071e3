/// <summary>
/// Packet that adds nothing to the inherited ToC_PACKETBASE fields.
/// </summary>
public class ToC_ENHANCEPET : ToC_PACKETBASE
{
}
