/// <summary>
/// Bless-change record of string identifiers plus a PC string array.
/// </summary>
public class P_ChangeBless
{
	public string type;
	public string ID;
	public string CODE;
	public string ORDINAL;
	public string[] PC;
}
