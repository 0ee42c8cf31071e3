/// <summary>
/// Character pack shop entry with integer amounts and display strings.
/// </summary>
public class P_CharPack
{
	public string title;
	public int cp;
	public int money;
	public int gold;
	public int cnt;
	public string info;
	public string icon;
	public string dc;
}
