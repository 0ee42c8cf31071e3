/// <summary>
/// Two parallel sets, Std and Adv, each with a boost value, a maximum and a next-free time.
/// </summary>
public class P_ExpBoost
{
	public int expBoostStd;
	public int maxBoostStd;
	public int nextStdFreeTime;
	public int expBoostAdv;
	public int maxBoostAdv;
	public int nextAdvFreeTime;
}
