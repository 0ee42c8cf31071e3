/// <summary>
/// Packet whose only fields are those inherited from ToC_PACKETBASE.
/// </summary>
public class ToC_TICKETTICK : ToC_PACKETBASE
{
}
