/// <summary>
/// Two plain records: a best SCORE, DIST and OPTS entry, and a type, val and box reward entry.
/// </summary>
public class P_Best
{
	public long SCORE;
	public long DIST;
	public string OPTS;
}

public class P_RewardType
{
	public string type;
	public string val;
	public string box;
}
