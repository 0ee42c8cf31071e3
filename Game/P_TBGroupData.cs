/// <summary>
/// Group member entry with nickname, a long total damage, opts, rank and skin.
/// </summary>
public class P_TBGroupData
{
	public string nickname;
	public long tbTotalDamage;
	public string tbOpts;
	public string rank;
	public string skin;
}
