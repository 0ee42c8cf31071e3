/// <summary>
/// Same shape as P_ChangeBless, minus its type field.
/// </summary>
public class P_ChangePerk
{
	public string ID;
	public string CODE;
	public string ORDINAL;
	public string[] PC;
}
