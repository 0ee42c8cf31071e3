/// <summary>
/// Mission entry with display strings plus integer goal, progress, rcvrwd and leftsec counters.
/// </summary>
public class P_Mission
{
	public string name;
	public string icon;
	public string desc;
	public string move;
	public string reward;
	public int goal;
	public int progress;
	public int rcvrwd;
	public int leftsec;
}
