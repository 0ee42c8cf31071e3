/// <summary>
/// Packet derived from ToS_PACKETBASE that adds no fields.
/// </summary>
public class ToS_MONTHLY_CHARLIST : ToS_PACKETBASE
{
}
