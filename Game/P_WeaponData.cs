/// <summary>
/// Weapon record of type, grade, level and blesses, also reused for the ancient gear maps.
/// </summary>
public class P_WeaponData
{
	public string type;
	public string grade;
	public int level;
	public string[] blesses;
}
