/// <summary>
/// Purchasable pack entry with the same field layout as P_SummonPack.
/// </summary>
public class P_RuneStonePack
{
	public string title;
	public int price;
	public string type;
	public string info;
	public string icon;
	public string dc;
}
