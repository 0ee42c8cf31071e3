/// <summary>
/// Packet whose only content is the inherited ToC_PACKETBASE fields.
/// </summary>
public class ToC_BUYMONEY : ToC_PACKETBASE
{
}
