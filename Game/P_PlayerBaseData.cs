/// <summary>
/// Records for player-owned characters, inventory sizing, rides, pets and extended pet data; each
/// is typed as values or fields in ToC_PACKETBASE.
/// </summary>
public class P_Character
{
	public string type;
	public string level;
	public string grade;
	public int point;
	public string[] skills;
	/// <summary>
	/// A string, not a bool.
	/// </summary>
	public string islock;

}

public class P_CharInvenData
{
	public int size;
	public int nextSize;
	public int nextPrice;
	public string nextType;
}

public class P_Ride
{
	public string level;
}

public class P_Pet
{
	public string type;
	public int count;
	public int leftProductSec;
	public string product;
}

public class P_PetEx
{
	public string code;
	public string tier;
	public int exp;
	public string isNew;
	public string[] perks;
}
