/// <summary>
/// Packet that carries only the fields inherited from ToC_PACKETBASE.
/// </summary>
public class ToC_AGREE : ToC_PACKETBASE
{
}
