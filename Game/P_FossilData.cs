/// <summary>
/// Fossil entry pairing a string grade with an integer level.
/// </summary>
public class P_FossilData
{
	public string grade;
	public int level;
}
