/// <summary>
/// Carries a purchase type, an array of acquired products, and acquiredLife.
/// </summary>
public class ToC_BUYCPPRODUCT:ToC_PACKETBASE
{
	public string		type;
	public string		[]acquiredProducts;
	public int		acquiredLife;
}
