/// <summary>
/// Packet that declares no fields of its own beyond ToC_PACKETBASE.
/// </summary>
public class ToC_COACC : ToC_PACKETBASE
{
}
