/// <summary>
/// Packet that carries only the inherited ToC_PACKETBASE fields.
/// </summary>
public class ToC_LIFETICK : ToC_PACKETBASE
{
}
