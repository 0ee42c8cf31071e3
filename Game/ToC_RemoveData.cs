/// <summary>
/// Packet that defines no fields beyond ToC_PACKETBASE.
/// </summary>
public class ToC_REMOVEDATA : ToC_PACKETBASE
{
}
