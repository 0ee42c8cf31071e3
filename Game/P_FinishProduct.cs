/// <summary>
/// Product offer descriptor whose price is held as a string, not a number.
/// </summary>
public class P_FinishProduct
{
	public string productId;
	public string type;
	public string price;
	public string img;
	public string iapCode;
}
