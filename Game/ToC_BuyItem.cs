/// <summary>
/// Packet that has nothing beyond the inherited ToC_PACKETBASE fields.
/// </summary>
public class ToC_BUYITEM : ToC_PACKETBASE
{
}
