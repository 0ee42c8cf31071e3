/// <summary>
/// Product entry with an integer price plus title, info, icon and dc strings.
/// </summary>
public class P_CPProduct
{
	public int price;
	public string title;
	public string info;
	public string icon;
	public string dc;
}
