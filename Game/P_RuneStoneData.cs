/// <summary>
/// Rune stone records: a typed stone with exp, and a zone's status, timer and text.
/// </summary>
public class P_RuneStoneData
{
	public string type;
	public int exp;
}

public class P_RuneStoneZone
{
	public string status;
	public int leftTimeSec;
	public string text; //not string[]
}
