/// <summary>
/// Packet derived from ToS_PACKETBASE that declares no fields of its own.
/// </summary>
public class ToS_ENTER_TEAMBATTLE : ToS_PACKETBASE
{
}
