/// <summary>
/// Packet that relies entirely on the inherited ToC_PACKETBASE fields.
/// </summary>
public class ToC_BUYLIFE : ToC_PACKETBASE 
{
}
