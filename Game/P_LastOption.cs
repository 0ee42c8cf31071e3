/// <summary>
/// Last chosen loadout, with each slot stored as a string identifier.
/// </summary>
public class P_LastOption
{
	public string character;
	public string ride;
	public string pet;
	public string pet2;
	public string relay;
}
