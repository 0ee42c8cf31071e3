/// <summary>
/// Current lucky energy paired with its maximum, both integers.
/// </summary>
public class P_LuckyEnergy
{
	public int myLuckyEnergy;
	public int MAX_LuckyEnergy;
}
