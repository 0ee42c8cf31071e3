/// <summary>
/// Packet that extends ToC_PACKETBASE with openBox, a product list, reward popups and wrPoint.
/// </summary>
public class ToC_OPENWRPOINTBOX : ToC_PACKETBASE
{
	public int openBox;
	public string[] productList;
	public P_ActionPopup[] rewardPopups;
	public int wrPoint;
}
