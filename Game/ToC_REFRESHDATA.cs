/// <summary>
/// Adds no fields, so only what ToC_PACKETBASE carries is available.
/// </summary>
public class ToC_REFRESHDATA : ToC_PACKETBASE
{
}
