/// <summary>
/// Packet that extends ToC_PACKETBASE with a box price, title, banner image and text, and wrPoint.
/// </summary>
public class ToC_WRPOINTBOXINFO : ToC_PACKETBASE
{
	public int priceWRPoint;
	public string boxTitle;
	public string bannerImage;
	public string bannerText;
	public int wrPoint;
}
