/// <summary>
/// Price tables as string arrays per category; every entry is text rather than a number.
/// </summary>
public class P_PriceData
{
	public string[] life;
	public string[] money;
	public string[] gold;
	public string[] item;
	public string[] character;
	public string[] ride;
	public string[] pet;

	public string[] levelup;
	public string[] ev_ride;
	
	public string[] ev_levelup;
	
	public string[] leveluplist;
	public string[] leveluptype;

	public string[] petslot;
}
