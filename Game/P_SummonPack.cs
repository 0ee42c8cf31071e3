/// <summary>
/// Summon pack entry used as the values of P_PriceList.summonPetPrice.
/// </summary>
public class P_SummonPack
{
	public string title;
	public int price;
	public string type;
	public string info;
	public string icon;
	public string dc;
}
