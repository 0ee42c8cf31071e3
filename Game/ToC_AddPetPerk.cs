/// <summary>
/// Packet that adds no fields to those inherited from ToC_PACKETBASE.
/// </summary>
public class ToC_ADDPETPERK : ToC_PACKETBASE
{
}
